namespace GarlaLio.Models.Entities
{
    using LinqToDB.Mapping;
    using System;
    using System.Collections.ObjectModel;
    using GarlaLio.DataAccess.DataModels.Utils;

    /// <summary>
    /// Represents an entity for the "WpFormalfelder" table in the database.
    /// </summary>
    [Table(Schema = "dbo", Name = "WpFormalfelder")]
    public partial class WpFormalfeld : Entity
    {
        /// <summary>
        /// Gets or sets the ID of the formal field.
        /// </summary>
        [NotNull]
        [PrimaryKey]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value, nameof(Id));
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is finished.
        /// </summary>
        [NotNull, Column]
        public bool IsFinished
        {
            get => _isFinished;
            set => SetProperty(ref _isFinished, value, nameof(IsFinished));
        }
        private bool _isFinished ;

        /// <summary>
        /// Gets or sets the name of the person who edited the entity.
        /// </summary>
        [Column, Nullable]
        public string? EditedBy
        {
            // The who and when pairs for editing, review and approval are separate columns, and
            // this class does not link a name to its timestamp.
            get => _editedBy;
            set => SetProperty(ref _editedBy, value, nameof(EditedBy));
        }
        private string? _editedBy ;

        /// <summary>
        /// Gets or sets the edited at date and time.
        /// </summary>
        /// <value>
        /// The edited at date and time.
        /// </value>
        [Nullable, Column]
        public DateTime? EditedAt
        {
            get => _editedAt;
            set => SetProperty(ref _editedAt, value, nameof(EditedAt));
        }
        private DateTime? _editedAt ;

        /// <summary>
        /// Gets or sets the approved by person.
        /// </summary>
        /// <value>
        /// The approved by person.
        /// </value>
        [Column, Nullable]
        public string? ApprovedBy
        {
            get => _approvedBy;
            set => SetProperty(ref _approvedBy, value, nameof(ApprovedBy));
        }
        private string? _approvedBy ;

        /// <summary>
        /// Gets or sets the approved at.
        /// </summary>
        /// <value>
        /// The approved at.
        /// </value>
        [Column, Nullable]
        public DateTime? ApprovedAt
        {
            get => _approvedAt;
            set => SetProperty(ref _approvedAt, value, nameof(ApprovedAt));
        }
        private DateTime? _approvedAt ;

        /// <summary>
        /// Gets or sets the name of the reviewed by.
        /// </summary>
        /// <value>
        /// The name of the reviewed by.
        /// </value>
        [Nullable, Column]
        public string? ReviewedBy
        {
            get => _reviewedBy;
            set => SetProperty(ref _reviewedBy, value, nameof(ReviewedBy));
        }
        private string? _reviewedBy ;

        /// <summary>
        /// Gets or sets the reviewed at.
        /// </summary>
        /// <value>
        /// The reviewed at.
        /// </value>
        [Nullable, Column]
        public DateTime? ReviewedAt
        {
            get => _reviewedAt;
            set => SetProperty(ref _reviewedAt, value, nameof(ReviewedAt));
        }
        private DateTime? _reviewedAt ;

        /// <summary>
        /// Gets or sets the name of the folder.
        /// </summary>
        [NotNull, Column]
        public string FolderName
        {
            // The column is NotNull, but a default-constructed instance leaves the field null;
            // CreateInstance sets it to an empty string.
            get => _folderName;
            set => SetProperty(ref _folderName, value, nameof(FolderName));
        }
        private string _folderName ;

        /// <summary>
        /// Gets or sets the name of the userdefined folder or a default name.
        /// </summary>
        public string UserdefinedFolderNameOrDefault
        {
            // Only the empty string falls back to "Unnamed folder"; a null UserdefinedTitle is
            // returned as null.
            get => UserdefinedTitle != string.Empty
                ? UserdefinedTitle
                : "Unnamed folder";

            // Writing here sets UserdefinedTitle directly, so storing "Unnamed folder" makes that
            // text the real title.
            set => UserdefinedTitle = value;
        }

        /// <summary>
        /// Gets or sets the ID of the context.
        /// </summary>
        [Nullable, Column]
        public string? ContextId
        {
            get => _contextId;
            set => SetProperty(ref _contextId, value, nameof(ContextId));
        }
        private string? _contextId ;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is redundant.
        /// </summary>
        [NotNull, Column]
        public bool IsRedundant
        {
            get => _isRedundant;
            set => SetProperty(ref _isRedundant, value, nameof(IsRedundant));
        }
        private bool _isRedundant ;

        /// <summary>
        /// Gets or sets the ID of the jahresabschluss.
        /// </summary>
        [Nullable, Column]
        public Guid? JahresabschlussId
        {
            get => _jahresabschlussId;
            set => SetProperty(ref _jahresabschlussId, value, nameof(JahresabschlussId));
        }
        private Guid? _jahresabschlussId ;

        /// <summary>
        /// Gets or sets the ID of the wp document.
        /// </summary>
        [Column, Nullable]
        public Guid WpDocumentId
        {
            // The CLR type is a non-nullable Guid while the attribute says Nullable, so an unset
            // value is Guid.Empty rather than null.
            get => _wpDocumentId;
            set => SetProperty(ref _wpDocumentId, value, nameof(WpDocumentId));
        }
        private Guid _wpDocumentId ;

        /// <summary>
        /// Gets or sets a value indicating whether the folder name is readonly.
        /// </summary>
        [NotNull, Column]
        public bool IsFolderNameReadonly
        {
            get => _isFolderNameReadonly;
            set => SetProperty(ref _isFolderNameReadonly, value, nameof(IsFolderNameReadonly));
        }
        private bool _isFolderNameReadonly ;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is approved.
        /// </summary>
        [Column, NotNull]
        public bool IsApproved
        {
            get => _isApproved;
            set => SetProperty(ref _isApproved, value, nameof(IsApproved));
        }
        private bool _isApproved ;

        /// <summary>
        /// Creates a new instance of the <see cref="WpFormalfeld"/> class with the specified properties.
        /// </summary>
        /// <returns>A new instance of the <see cref="WpFormalfeld"/> class.</returns>
        public static WpFormalfeld CreateInstance()
        {
            // Use this factory rather than the bare constructor: it sets FolderName and
            // UserdefinedTitle to empty strings and derives IsRequired and IsChecked from
            // IsDevMachine.
            return new WpFormalfeld()
            {
                FolderName = string.Empty,
                IsRequired = ExtensionMethods.IsDevMachine,
                UserdefinedTitle = string.Empty,
                IsChecked = ExtensionMethods.IsDevMachine,
            };
        }

        /// <summary>
        /// Gets the open tasks for this formal field.
        /// </summary>
        public ObservableCollection<string> OpenTasks { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Title the user gave the field; held in memory only.
        /// </summary>
        [NotColumn]
        public string UserdefinedTitle { get; set; }

        [NotColumn]
        public bool IsRequired { get; set; }

        [NotColumn]
        public bool IsChecked { get; set; }
    }
}
