/*
 * Persists a folder instance that belongs to a Jahresabschluss and may point to a WpDefaultFolder
 * template and to a WpDocument. Its columns go through LightSpeed Get/Set with field-name
 * constants, and the template link can be loaded together with the folder through the
 * WithDefaultFolder aggregate. GetUserdefinedFolderNameOrDefault resolves a display name by trying
 * three sources in turn: this folder's own FolderName, then the matching template's name, then the
 * linked document's name.
 */
using Mindscape.LightSpeed.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using DateTime = System.DateTime;
using Char = System.Char;
using Object = System.Object;
using Guid = System.Guid;


namespace GarlaLio.Models {
    [Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]       
    [global::System.ComponentModel.DataObject()]
    public class WpFolder : global::Mindscape.LightSpeed.Entity<global::System.Guid>
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the WpFolder type.
        /// </summary>
        public WpFolder()
        {
            FolderName = string.Empty;
            IsChecked = false;
        }

        #endregion

        #region Associations

        /// <summary>
        /// Pairs with the WpFolders collection on Jahresabschluss; the Guid key below is dependent
        /// but not required by validation.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpFolders")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<Jahresabschluss> _jahresabschluss = new global::Mindscape.LightSpeed.EntityHolder<Jahresabschluss>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public Jahresabschluss Jahresabschluss
        {
            get { return this.Get(_jahresabschluss);}
            set { this.Set(_jahresabschluss, value); }
        }

        /// <summary>
        /// The template is loaded with the folder only when a query asks for the WithDefaultFolder
        /// aggregate.
        /// </summary>
        [global::Mindscape.LightSpeed.EagerLoadAttribute(AggregateName = "WithDefaultFolder")]
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpFolders")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<WpDefaultFolder> _wpDefaultFolder = new global::Mindscape.LightSpeed.EntityHolder<WpDefaultFolder>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public WpDefaultFolder WpDefaultFolder
        {
            get { return this.Get(_wpDefaultFolder);}
            set { this.Set(_wpDefaultFolder, value); }
        }

        /// <summary>
        /// Pairs with a WpFolder property on WpDocument; WpDocumentId is also used by the name
        /// lookup.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpFolder")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<WpDocument> _wpDocument = new global::Mindscape.LightSpeed.EntityHolder<WpDocument>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public WpDocument WpDocument
        {
            get { return this.Get(_wpDocument);}
            set { this.Set(_wpDocument, value); }
        }



        #endregion
        
        #region Fields

        /// <summary>
        /// Name and numbering allow empty values up to 250 characters.
        /// </summary>
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        private string _folderName;
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        private string _folderNumbering;
        private bool _isChecked;
        [global::Mindscape.LightSpeed.DependentAttribute(ValidatePresence = false)]
        private Guid _jahresabschlussId;
        /// <summary>
        /// Nullable keys let a folder exist without a template or a document.
        /// </summary>
        private Guid? _wpDefaultFolderId;
        private Guid? _wpDocumentId;

        /// <summary>
        /// Identifies the FolderName field.
        /// </summary>
        public const string FolderNameField = "FolderName";

        /// <summary>
        /// Identifies the FolderNumbering field.
        /// </summary>
        public const string FolderNumberingField = "FolderNumbering";

        /// <summary>
        /// Identifies the IsChecked field.
        /// </summary>
        public const string IsCheckedField = "IsChecked";

        /// <summary>
        /// Identifies the JahresabschlussId field.
        /// </summary>
        public const string JahresabschlussIdField = "JahresabschlussId";

        /// <summary>
        /// Identifies the WpDefaultFolderId field.
        /// </summary>
        public const string WpDefaultFolderIdField = "WpDefaultFolderId";

        /// <summary>
        /// Identifies the WpDocumentId field.
        /// </summary>
        public const string WpDocumentIdField = "WpDocumentId";

        #endregion

        #region Properties

        
        /// <summary>
        /// Each property reads and writes through LightSpeed's Get/Set using the same field name as
        /// its constant.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string FolderName
        {
            get { return this.Get(ref _folderName, "FolderName"); }
            set { this.Set(ref _folderName, value, "FolderName"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string FolderNumbering
        {
            get { return this.Get(ref _folderNumbering, "FolderNumbering"); }
            set { this.Set(ref _folderNumbering, value, "FolderNumbering"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsChecked
        {
            get { return this.Get(ref _isChecked, "IsChecked"); }
            set { this.Set(ref _isChecked, value, "IsChecked"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Guid JahresabschlussId
        {
            get { return this.Get(ref _jahresabschlussId, "JahresabschlussId"); }
            set { this.Set(ref _jahresabschlussId, value, "JahresabschlussId"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Guid? WpDefaultFolderId
        {
            get { return this.Get(ref _wpDefaultFolderId, "WpDefaultFolderId"); }
            set { this.Set(ref _wpDefaultFolderId, value, "WpDefaultFolderId"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Guid? WpDocumentId
        {
            get { return this.Get(ref _wpDocumentId, "WpDocumentId"); }
            set { this.Set(ref _wpDocumentId, value, "WpDocumentId"); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// returns the userdefined FolderName or the defaultFolderName
        /// </summary>
        public string GetUserdefinedFolderNameOrDefault(IEnumerable<WpDefaultFolder> wpDefaultFolderList, 
            IEnumerable<WpDocument> wpDocumentsList,
                IEnumerable<WpDefaultDocument> wpDefaultDocumentList)
        {
            // A non-empty own name is returned at once, and the lists are not read; otherwise they
            // must not be null.
            string inputDocumentName = FolderName;

            //Wenn kein Name vorhanden ist, suche den Namen über die Default-Ordner
            if (string.IsNullOrEmpty(inputDocumentName))
            {
                // Guid.Equals receives the boxed nullable key, so a null WpDefaultFolderId matches
                // no template and the search moves on.
                var defaultFolder = wpDefaultFolderList.FirstOrDefault(dl => dl.Id.Equals(WpDefaultFolderId));
                if (defaultFolder != null)
                    inputDocumentName = defaultFolder.FolderName;

                //Wenn nach Namenssuche über die Default-Ordner noch nichts gefunden wurde versuche den Namen über die Default-Dokumente zu finden
                if (string.IsNullOrEmpty(inputDocumentName))
                {
                    // This step runs only when the template gives no name, either because none
                    // matched or because its FolderName is empty; a null WpDocumentId matches no
                    // document in the same way.
                    var res = wpDocumentsList.FirstOrDefault(dl => dl.Id.Equals(WpDocumentId));
                    if (res != null)
                        inputDocumentName = res.GetDocumentName(wpDefaultDocumentList);
                }
            }

            // The result can still be null or empty when none of the three sources gives a name.
            return inputDocumentName;
        }
        #endregion
    }

}
