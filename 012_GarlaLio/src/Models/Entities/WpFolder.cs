namespace GarlaLio.Models.Entities
{
    using LinqToDB.Mapping;
    using System;
    using System.Linq;
    using GarlaLio.DataAccess.DataModels.Utils;

    /// <summary>
    /// Represents a folder in the database.
    /// </summary>
    [Table(Schema = "dbo", Name = "WpFolders")]
    public class WpFolder : Entity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WpFolder"/> class.
        /// </summary>
        public WpFolder()
        {
            // The default constructor starts with an empty name rather than null, while the copy
            // constructor below can yield null.
            FolderName = string.Empty;
            // Both flags come from ExtensionMethods.IsDevMachine, so a new folder's initial
            // checked and required state depends on the machine it is created on.
            IsChecked = ExtensionMethods.IsDevMachine;
            IsRequired = ExtensionMethods.IsDevMachine;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WpFolder"/> class as a deep copy
        /// of the given <see cref="WpFolder"/>.
        /// </summary>
        /// <param name="_oldFolder">The <see cref="WpFolder"/> to get the duplicated content from.</param>
        public WpFolder(WpFolder _oldFolder)
        {
            // With a null source every nullable field becomes null and IsChecked becomes false; no
            // exception is thrown.
            FolderName = _oldFolder?.FolderName;
            // Id, ContextId, JahresabschlussId, IsRequired and the WpDefaultFolder navigation are
            // not copied, so the copy keeps their defaults.
            FolderNumbering = _oldFolder?.FolderNumbering;
            WpDefaultFolderId = _oldFolder?.WpDefaultFolderId;
            WpDocumentId = _oldFolder?.WpDocumentId;
            // The copy takes IsChecked from the source but not IsRequired, which stays at its
            // default.
            IsChecked = _oldFolder?.IsChecked ?? false;
        }

        /// <summary>
        /// Gets or sets the ID of the folder.
        /// </summary>
        [NotNull]
        [PrimaryKey]
        public override Guid Id
        {
            get => _id;
            // SetProperty is given the field and the property name, so each setter goes through
            // the base class's change handling.
            set => SetProperty(ref _id, value, nameof(Id));
        }

        /// <summary>
        /// Gets or sets the name of the folder.
        /// </summary>
        [Column, Nullable]
        public string? FolderName
        {
            get => _folderName;
            set => SetProperty(ref _folderName, value, nameof(FolderName));
        }
        private string? _folderName ;

        /// <summary>
        /// Gets or sets the folder numbering.
        /// </summary>
        [Column,Nullable]
        public string? FolderNumbering
        {
            get => _folderNumbering;
            set => SetProperty(ref _folderNumbering, value, nameof(FolderNumbering));
        }
        private string? _folderNumbering ;

        /// <summary>
        /// Gets or sets the ID of the wp default folder.
        /// </summary>
        [Column, Nullable]
        public Guid? WpDefaultFolderId
        {
            get => _wpDefaultFolderId;
            set => SetProperty(ref _wpDefaultFolderId, value, nameof(WpDefaultFolderId));
        }
        private Guid? _wpDefaultFolderId ;

        /// <summary>
        /// Gets or sets the ID of the wp document.
        /// </summary>
        [Nullable, Column]
        public Guid? WpDocumentId
        {
            get => _wpDocumentId;
            set => SetProperty(ref _wpDocumentId, value, nameof(WpDocumentId));
        }
        private Guid? _wpDocumentId ;

        /// <summary>
        /// Gets or sets the context ID.
        /// </summary>
        [Nullable, Column]
        public string? ContextId
        {
            get => _contextId;
            set => SetProperty(ref _contextId, value, nameof(ContextId));
        }
        private string? _contextId ;

        /// <summary>
        /// Gets or sets the check state of <see cref="WpFolder"/>
        /// </summary>
        [NotNull, Column]
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value, nameof(IsChecked));
        }
        private bool _isChecked ;

        /// <summary>
        /// Gets or sets the default folder of this folder.
        /// </summary>
        public WpDefaultFolder? WpDefaultFolder { get; set; }

        /// <summary>
        /// Whether the folder must be worked through; held in memory only.
        /// </summary>
        [NotColumn]
        public bool IsRequired { get; set; }

        /// <summary>
        /// Gets or sets the ID of the jahresabschluss.
        /// </summary>
        [Column, Nullable]
        public Guid? JahresabschlussId
        {
            get => _jahresabschlussId;
            set => SetProperty(ref _jahresabschlussId, value, nameof(JahresabschlussId));
        }
        private Guid? _jahresabschlussId ;
    }
}
