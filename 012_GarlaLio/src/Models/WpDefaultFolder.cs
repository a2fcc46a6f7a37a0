/*
 * Describes a template folder entity that can nest under a parent template folder, link to a
 * WpDefaultDocument, and serve as the template for WpFolder rows. LightSpeed reads and writes each
 * column through Get/Set with its field-name constant and loads the children ordered by Position.
 * GetFullSpecifiedFolderName builds a display label: a type prefix taken from the first set
 * Belongs flag, then either this template's name or the name of a given folder.
 */
using Mindscape.LightSpeed.Linq;
using System;
using DateTime = System.DateTime;
using Char = System.Char;
using Object = System.Object;
using Guid = System.Guid;


namespace GarlaLio.Models {
    /// <summary>
    /// The class-level OrderBy sorts queried template folders by Position.
    /// </summary>
    [Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]       
    [global::System.ComponentModel.DataObject()]
    [global::Mindscape.LightSpeed.OrderByAttribute("Position")]
    
    public class WpDefaultFolder : global::Mindscape.LightSpeed.Entity<global::System.Guid>
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the WpDefaultFolder type.
        /// </summary>
        public WpDefaultFolder() {}

        #endregion

        #region Associations

        /// <summary>
        /// Child templates link back through ParentDefaultFolder and are kept in Position order,
        /// which forms a tree of templates.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("ParentDefaultFolder")]
        [global::Mindscape.LightSpeed.OrderByAttribute("Position")]
        private readonly global::Mindscape.LightSpeed.EntityCollection<WpDefaultFolder> _wpDefaultFolders = new global::Mindscape.LightSpeed.EntityCollection<WpDefaultFolder>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public global::Mindscape.LightSpeed.EntityCollection<WpDefaultFolder> WpDefaultFolders
        {
            get { return this.Get(_wpDefaultFolders); }
        }

        /// <summary>
        /// WpFolder rows made from this template link back through their WpDefaultFolder property.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpDefaultFolder")]
        private readonly global::Mindscape.LightSpeed.EntityCollection<WpFolder> _wpFolders = new global::Mindscape.LightSpeed.EntityCollection<WpFolder>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public global::Mindscape.LightSpeed.EntityCollection<WpFolder> WpFolders
        {
            get { return this.Get(_wpFolders); }
        }

        /// <summary>
        /// Pairs with the parent's WpDefaultFolders collection; a top-level template has no parent.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpDefaultFolders")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<WpDefaultFolder> _parentDefaultFolder = new global::Mindscape.LightSpeed.EntityHolder<WpDefaultFolder>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public WpDefaultFolder ParentDefaultFolder
        {
            get { return this.Get(_parentDefaultFolder); }
            set { this.Set(_parentDefaultFolder, value); }
        }

        /// <summary>
        /// Pairs with a WpDefaultFolder property on WpDefaultDocument.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpDefaultFolder")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<WpDefaultDocument> _wpDefaultDocument = new global::Mindscape.LightSpeed.EntityHolder<WpDefaultDocument>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public WpDefaultDocument WpDefaultDocument
        {
            get { return this.Get(_wpDefaultDocument); }
            set { this.Set(_wpDefaultDocument, value); }
        }



        #endregion
        
        #region Fields

        /// <summary>
        /// Name, numbering and comment allow empty values up to 250 characters.
        /// </summary>
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        private string _folderName;
        /// <summary>
        /// Position is nullable, so a template may have no position set.
        /// </summary>
        private int? _position;
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        private string _folderNumbering;
        /// <summary>
        /// These three flags pick the prefix in GetFullSpecifiedFolderName; nothing here stops more
        /// than one from being set.
        /// </summary>
        private bool _belongsToDauerakte;
        private bool _belongsToHauptakte;
        private bool _belongsToArbeitspapiere;
        private bool _hasChangeableFolderName;
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        private string _comment;
        /// <summary>
        /// Both foreign keys are nullable, matching the optional parent and document links.
        /// </summary>
        private Guid? _parentDefaultFolderId;
        private Guid? _wpDefaultDocumentId;

        /// <summary>
        /// Identifies the FolderName field.
        /// </summary>
        public const string FolderNameField = "FolderName";

        /// <summary>
        /// Identifies the Position field.
        /// </summary>
        public const string PositionField = "Position";

        /// <summary>
        /// Identifies the FolderNumbering field.
        /// </summary>
        public const string FolderNumberingField = "FolderNumbering";

        /// <summary>
        /// Identifies the BelongsToDauerakte field.
        /// </summary>
        public const string BelongsToDauerakteField = "BelongsToDauerakte";

        /// <summary>
        /// Identifies the BelongsToHauptakte field.
        /// </summary>
        public const string BelongsToHauptakteField = "BelongsToHauptakte";

        /// <summary>
        /// Identifies the BelongsToArbeitspapiere field.
        /// </summary>
        public const string BelongsToArbeitspapiereField = "BelongsToArbeitspapiere";

        /// <summary>
        /// Identifies the HasChangeableFolderName field.
        /// </summary>
        public const string HasChangeableFolderNameField = "HasChangeableFolderName";

        /// <summary>
        /// Identifies the Comment field.
        /// </summary>
        public const string CommentField = "Comment";

        /// <summary>
        /// Identifies the ParentDefaultFolderId field.
        /// </summary>
        public const string ParentDefaultFolderIdField = "ParentDefaultFolderId";

        /// <summary>
        /// Identifies the WpDefaultDocumentId field.
        /// </summary>
        public const string WpDefaultDocumentIdField = "WpDefaultDocumentId";

        #endregion

        #region Properties

        
        /// <summary>
        /// Every property goes through LightSpeed's Get/Set with the matching field name, so
        /// changes are tracked per column.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string FolderName
        {
            get { return this.Get(ref _folderName, "FolderName"); }
            set { this.Set(ref _folderName, value, "FolderName"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int? Position
        {
            // The OrderBy attributes on this class sort by this value.
            get { return this.Get(ref _position, "Position"); }
            set { this.Set(ref _position, value, "Position"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string FolderNumbering
        {
            get { return this.Get(ref _folderNumbering, "FolderNumbering"); }
            set { this.Set(ref _folderNumbering, value, "FolderNumbering"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool BelongsToDauerakte
        {
            get { return this.Get(ref _belongsToDauerakte, "BelongsToDauerakte"); }
            set { this.Set(ref _belongsToDauerakte, value, "BelongsToDauerakte"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool BelongsToHauptakte
        {
            get { return this.Get(ref _belongsToHauptakte, "BelongsToHauptakte"); }
            set { this.Set(ref _belongsToHauptakte, value, "BelongsToHauptakte"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool BelongsToArbeitspapiere
        {
            get { return this.Get(ref _belongsToArbeitspapiere, "BelongsToArbeitspapiere"); }
            set { this.Set(ref _belongsToArbeitspapiere, value, "BelongsToArbeitspapiere"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool HasChangeableFolderName
        {
            get { return this.Get(ref _hasChangeableFolderName, "HasChangeableFolderName"); }
            set { this.Set(ref _hasChangeableFolderName, value, "HasChangeableFolderName"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string Comment
        {
            get { return this.Get(ref _comment, "Comment"); }
            set { this.Set(ref _comment, value, "Comment"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Guid? ParentDefaultFolderId
        {
            get { return this.Get(ref _parentDefaultFolderId, "ParentDefaultFolderId"); }
            set { this.Set(ref _parentDefaultFolderId, value, "ParentDefaultFolderId"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Guid? WpDefaultDocumentId
        {
            get { return this.Get(ref _wpDefaultDocumentId, "WpDefaultDocumentId"); }
            set { this.Set(ref _wpDefaultDocumentId, value, "WpDefaultDocumentId"); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A non-null folder supplies the name, even when that name is empty; with null, this
        /// template's own FolderName is used.
        /// </summary>
        public string GetFullSpecifiedFolderName(
            WpFolder folder)
        {
            string typeSpecifier = string.Empty;
            string folderName = FolderName;
            if (folder != null)
                folderName = folder.FolderName;

            // The checks run in a fixed order, so Dauerakte wins over Arbeitspapiere and
            // Arbeitspapiere wins over Hauptakte: with Dauerakte and Hauptakte both set and name
            // "X", the result is "DA - X".
            if (BelongsToDauerakte == true)
            {
                typeSpecifier = "DA";
            }
            else if (BelongsToArbeitspapiere == true)
            {
                typeSpecifier = "AP";
            }
            else if (BelongsToHauptakte == true)
            {
                typeSpecifier = "HA";
            }

            // With no flag set the prefix stays empty, so name "X" gives " - X" with a leading
            // space.
            return string.Format("{0} - {1}", typeSpecifier, folderName);
        }
        #endregion
    }

}
