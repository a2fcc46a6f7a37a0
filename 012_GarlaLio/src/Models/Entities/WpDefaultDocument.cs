/*
 * Maps one row of dbo.WpDefaultDocuments through LinqToDB attributes, with each mapped property
 * storing its value through SetProperty of the Entity base class. Three members carry no Column
 * attribute and derive answers from the columns. FullClassName joins ClassNameSpace and ClassName.
 * IsDefaultDocumentOf compares that joined name, and ClassName, against a runtime Type.
 * IsUserDefined compares Id against one fixed Guid. For IsDefaultDocumentOf to return true, the
 * two class columns must line up with the Type's FullName and Name.
 */
using System;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "WpDefaultDocuments")]
    public partial class WpDefaultDocument : Entity
    {
        private string _name;
        private string _shortName;
        private string _hint;
        private string _folderName;
        private int _position;
        private string _classNameSpace;
        private string _className;
        private bool _canJobBePlanned;
        private bool _hasChangeableName;
        private bool _isJobOptional;
        private Guid? _parentDefaultDocumentId;
        private bool _isWorkflowItem;
        private string _preHeader;
        private bool _needsPermission;
        private string _prefixFolderNumbering;
        private int _mapping;
        private int _version;
        private bool _isAccountingRelevant;
        private bool _isSumGuv;
        private bool _isSumElage;
        private bool _isSumBilanz;
        private bool _isSumVlage;
        private bool _hasContextId;

        /// <summary>
        /// Assigns the five text columns through their setters, so each goes through SetProperty
        /// and a new instance starts with empty strings rather than null. The three flags set to
        /// false already hold that value as the bool default.
        /// </summary>
        public WpDefaultDocument()
        {
            Name = string.Empty;
            ShortName = string.Empty;
            Hint = string.Empty;
            FolderName = string.Empty;
            PrefixFolderNumbering = string.Empty;
            CanJobBePlanned = false;
            HasChangeableName = false;
            IsJobOptional = false;
        }

        /// <summary>
        /// Fixed Id used by IsUserDefined; a row whose Id equals this value is reported as user
        /// defined.
        /// </summary>
        public static readonly Guid UsedDefinedWpDefaultDocumentId =
            new Guid("5F909C8D-847A-11DF-943E-6D464824019B");

        /// <summary>
        /// Overrides the base Id so the PrimaryKey and NotNull attributes sit on this type's key.
        /// The value is kept in _id, which this class does not declare itself.
        /// </summary>
        [NotNull]
        [PrimaryKey]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        [NotNull]
        [Column]
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        [Column]
        [Nullable]
        public string ShortName
        {
            get => _shortName;
            set => SetProperty(ref _shortName, value);
        }

        [Nullable]
        [Column]
        public string Hint
        {
            get => _hint;
            set => SetProperty(ref _hint, value);
        }

        [Nullable]
        [Column]
        public string FolderName
        {
            get => _folderName;
            set => SetProperty(ref _folderName, value);
        }

        [NotNull]
        [Column]
        public int Position
        {
            get => _position;
            set => SetProperty(ref _position, value);
        }

        [Column]
        [Nullable]
        public string ClassNameSpace
        {
            get => _classNameSpace;
            set => SetProperty(ref _classNameSpace, value);
        }

        [Column]
        [Nullable]
        public string ClassName
        {
            get => _className;
            set => SetProperty(ref _className, value);
        }

        [NotNull]
        [Column]
        public bool CanJobBePlanned
        {
            get => _canJobBePlanned;
            set => SetProperty(ref _canJobBePlanned, value);
        }

        [Column]
        [NotNull]
        public bool HasChangeableName
        {
            get => _hasChangeableName;
            set => SetProperty(ref _hasChangeableName, value);
        }

        [NotNull]
        [Column]
        public bool IsJobOptional
        {
            get => _isJobOptional;
            set => SetProperty(ref _isJobOptional, value);
        }

        /// <summary>
        /// Nullable column holding another Guid; null means no parent id is set for this row.
        /// </summary>
        [Nullable]
        [Column]
        public Guid? ParentDefaultDocumentId
        {
            get => _parentDefaultDocumentId;
            set => SetProperty(ref _parentDefaultDocumentId, value);
        }

        [NotNull]
        [Column]
        public bool IsWorkflowItem
        {
            get => _isWorkflowItem;
            set => SetProperty(ref _isWorkflowItem, value);
        }

        [Column]
        [NotNull]
        public string PreHeader
        {
            get => _preHeader;
            set => SetProperty(ref _preHeader, value);
        }

        [NotNull]
        [Column]
        public bool NeedsPermission
        {
            get => _needsPermission;
            set => SetProperty(ref _needsPermission, value);
        }

        [Column]
        [Nullable]
        public string PrefixFolderNumbering
        {
            get => _prefixFolderNumbering;
            set => SetProperty(ref _prefixFolderNumbering, value);
        }

        [Column]
        [NotNull]
        public int Mapping
        {
            get => _mapping;
            set => SetProperty(ref _mapping, value);
        }

        [NotNull]
        [Column]
        public int Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        [Column]
        [NotNull]
        public bool IsAccountingRelevant
        {
            get => _isAccountingRelevant;
            set => SetProperty(ref _isAccountingRelevant, value);
        }

        [Column]
        [NotNull]
        public bool IsSumGuv
        {
            get => _isSumGuv;
            set => SetProperty(ref _isSumGuv, value);
        }

        [NotNull]
        [Column]
        public bool IsSumElage
        {
            get => _isSumElage;
            set => SetProperty(ref _isSumElage, value);
        }

        [Column]
        [NotNull]
        public bool IsSumBilanz
        {
            get => _isSumBilanz;
            set => SetProperty(ref _isSumBilanz, value);
        }

        [NotNull]
        [Column]
        public bool IsSumVlage
        {
            get => _isSumVlage;
            set => SetProperty(ref _isSumVlage, value);
        }

        [NotNull]
        [Column]
        public bool HasContextId
        {
            get => _hasContextId;
            set => SetProperty(ref _hasContextId, value);
        }

        /// <summary>
        /// Yields "ClassNameSpace.ClassName" only when StringExtensions.IsNullOrEmpty is false for
        /// both parts. Otherwise it falls back to ClassName alone, which may itself be null or
        /// empty. For example, "A.B" with "C" gives "A.B.C", while an empty namespace with "C"
        /// gives just "C".
        /// </summary>
        public string FullClassName =>
            !StringExtensions.IsNullOrEmpty(ClassNameSpace) &&
            !StringExtensions.IsNullOrEmpty(ClassName)
                ? string.Format("{0}.{1}", ClassNameSpace, ClassName)
                : ClassName;

        /// <summary>
        /// Decided by Guid equality alone; name, class columns and flags play no part.
        /// </summary>
        public bool IsUserDefined => Id == UsedDefinedWpDefaultDocumentId;

        /// <summary>
        /// Both checks must hold, so a row whose joined name happens to match but whose ClassName
        /// differs from Type.Name still returns false. documentClass.FullName is read first, so a
        /// null argument throws NullReferenceException. For a type declared in no namespace,
        /// FullName equals Name; that type matches a row with empty ClassNameSpace, because
        /// FullClassName then falls back to ClassName.
        /// </summary>
        public bool IsDefaultDocumentOf(Type documentClass) =>
            FullClassName == documentClass.FullName &&
            documentClass.Name == ClassName;
    }
}
