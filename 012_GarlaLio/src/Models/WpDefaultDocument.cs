using System;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;

namespace GarlaLio.Models {
	
#region WpDefaultDocument
///<summary>
///Represents a WpDefaultDocument entity in the database.
///</summary>
[global::System.Serializable]
[global::System.ComponentModel.DataObject]
[global::System.CodeDom.Compiler.GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
public class WpDefaultDocument
	:  Entity<global::System.Guid> {
		
		/// <summary>
		/// IsUserDefined compares Id with this fixed Guid, so the row with exactly this id counts
		/// as user-defined and every other row does not. Changing the value breaks that match for
		/// rows already stored under it.
		/// </summary>
		public static readonly global::System.Guid UsedDefinedWpDefaultDocumentId = new global::System.Guid("11111111-1111-1111-1111-111111111111");
		
		#region Fields
		
		/// <summary>
		/// Identifies the Name field.
		/// </summary>
		public const string NameField = "Name";
		
		/// <summary>
		/// Name must be present and at most 250 characters. LightSpeed applies both rules when the
		/// entity is validated, not when the setter runs.
		/// </summary>
		[ValidatePresence]
		[ValidateLength(0, 250)]
		private global::System.String _name;
		
		/// <summary>
		/// Identifies the ShortName field.
		/// </summary>
		public const string ShortNameField = "ShortName";
		
		/// <summary>
		/// Like the other length rules here, this allows 0 to 250 characters. Null is not rejected
		/// by a length rule alone.
		/// </summary>
		[ValidateLength(0, 250)]
		private global::System.String _shortName;
		
		/// <summary>
		/// Identifies the Hint field.
		/// </summary>
		public const string HintField = "Hint";
		
		[ValidateLength(0, 250)]
		private global::System.String _hint;
		
		/// <summary>
		/// Identifies the FolderName field.
		/// </summary>
		public const string FolderNameField = "FolderName";
		
		[ValidateLength(0, 250)]
		private global::System.String _folderName;
		
		/// <summary>
		/// Identifies the Position field.
		/// </summary>
		public const string PositionField = "Position";
		
		private int _position;
		
		/// <summary>
		/// Identifies the ClassNameSpace field.
		/// </summary>
		public const string ClassNameSpaceField = "ClassNameSpace";
		
		[ValidateLength(0, 250)]
		private global::System.String _classNameSpace;
		
		/// <summary>
		/// Identifies the ClassName field.
		/// </summary>
		public const string ClassNameField = "ClassName";
		
		[ValidateLength(0, 250)]
		private global::System.String _className;
		
		/// <summary>
		/// Identifies the CanJobBePlanned field.
		/// </summary>
		public const string CanJobBePlannedField = "CanJobBePlanned";
		
		private bool _canJobBePlanned;
		
		/// <summary>
		/// Identifies the HasChangeableName field.
		/// </summary>
		public const string HasChangeableNameField = "HasChangeableName";
		
		private bool _hasChangeableName;
		
		/// <summary>
		/// Identifies the IsJobOptional field.
		/// </summary>
		public const string IsJobOptionalField = "IsJobOptional";
		
		private bool _isJobOptional;
		
		/// <summary>
		/// Identifies the IsWorkflowItem field.
		/// </summary>
		public const string IsWorkflowItemField = "IsWorkflowItem";
		
		private bool _isWorkflowItem;
		
		/// <summary>
		/// Identifies the PreHeader field.
		/// </summary>
		public const string PreHeaderField = "PreHeader";
		
		[ValidateLength(0, 250)]
		private global::System.String _preHeader;
		
		/// <summary>
		/// Identifies the NeedsPermission field.
		/// </summary>
		public const string NeedsPermissionField = "NeedsPermission";
		
		private bool _needsPermission;
		
		/// <summary>
		/// Identifies the PrefixFolderNumbering field.
		/// </summary>
		public const string PrefixFolderNumberingField = "PrefixFolderNumbering";
		
		[ValidateLength(0, 250)]
		private global::System.String _prefixFolderNumbering;
		
		/// <summary>
		/// Identifies the Mapping field.
		/// </summary>
		public const string MappingField = "Mapping";
		
		private int _mapping;
		
		/// <summary>
		/// Identifies the Version field.
		/// </summary>
		public const string VersionField = "Version";
		
		private int _version;
		
		/// <summary>
		/// Identifies the IsAccountingRelevant field.
		/// </summary>
		public const string IsAccountingRelevantField = "IsAccountingRelevant";
		
		private bool _isAccountingRelevant;
		
		/// <summary>
		/// Identifies the IsSumGuv field.
		/// </summary>
		public const string IsSumGuvField = "IsSumGuv";
		
		private bool _isSumGuv;
		
		/// <summary>
		/// Identifies the IsSumElage field.
		/// </summary>
		public const string IsSumElageField = "IsSumElage";
		
		private bool _isSumElage;
		
		/// <summary>
		/// Identifies the IsSumBilanz field.
		/// </summary>
		public const string IsSumBilanzField = "IsSumBilanz";
		
		private bool _isSumBilanz;
		
		/// <summary>
		/// Identifies the IsSumVlage field.
		/// </summary>
		public const string IsSumVlageField = "IsSumVlage";
		
		private bool _isSumVlage;
		
		/// <summary>
		/// Identifies the ParentDefaultDocumentId field.
		/// </summary>
		public const string ParentDefaultDocumentIdField = "ParentDefaultDocumentId";
		
		/// <summary>
		/// Null marks a document with no parent, so it sits at the top of the hierarchy. It pairs
		/// with the ParentDefaultDocument holder.
		/// </summary>
		private global::System.Nullable<global::System.Guid> _parentDefaultDocumentId;
		
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the WpDefaultDocument class.
		/// </summary>
		public WpDefaultDocument() {
			// The association containers are built before the defaults below are assigned. They
			// back the Get and Set calls of the association properties, which rely on them being
			// non-null.
			this._wpDefaultDocuments = new EntityCollection<WpDefaultDocument>();
			this._wpDocuments = new EntityCollection<WpDocument>();
			this._timeManagementItems = new EntityCollection<TimeManagementItem>();
			this._auditStrategyItems = new EntityCollection<AuditStrategyItem>();
			this._parentDefaultDocument = new EntityHolder<WpDefaultDocument>();
			this._wpDefaultFolder = new EntityHolder<WpDefaultFolder>();
			// set defaults
			this.Name = global::System.String.Empty;
			this.ShortName = global::System.String.Empty;
			this.Hint = global::System.String.Empty;
			this.FolderName = global::System.String.Empty;
			this.ClassNameSpace = global::System.String.Empty;
			this.ClassName = global::System.String.Empty;
			this.PreHeader = global::System.String.Empty;
			this.PrefixFolderNumbering = global::System.String.Empty;
			// Only these three flags start as true. Every other bool field keeps the language
			// default of false, and the int fields start at 0.
			this.HasChangeableName = true;
			this.NeedsPermission = true;
			this.IsAccountingRelevant = true;
		}
		
		#endregion
		
		#region Associations
		
		/// <summary>
		/// Child documents load ordered by Position, so reordering children means changing their
		/// Position values.
		/// </summary>
		[OrderBy("Position")]
		[ReverseAssociation("ParentDefaultDocument")]
		private readonly EntityCollection<WpDefaultDocument> _wpDefaultDocuments;
		
		/// <summary>
		/// Gets a collection containing all the WpDefaultDocuments associated with this WpDefaultDocument.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntityCollection<WpDefaultDocument> WpDefaultDocuments {
			get {
				return this.Get(_wpDefaultDocuments);
			}
		}
		
		[ReverseAssociation("WpDefaultDocument")]
		private readonly EntityCollection<WpDocument> _wpDocuments;
		
		/// <summary>
		/// Gets a collection containing all the WpDocuments associated with this WpDefaultDocument.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntityCollection<WpDocument> WpDocuments {
			get {
				return this.Get(_wpDocuments);
			}
		}
		
		[ReverseAssociation("WpDefaultDocument")]
		private readonly EntityCollection<TimeManagementItem> _timeManagementItems;
		
		/// <summary>
		/// Gets a collection containing all the TimeManagementItems associated with this WpDefaultDocument.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntityCollection<TimeManagementItem> TimeManagementItems {
			get {
				return this.Get(_timeManagementItems);
			}
		}
		
		[ReverseAssociation("WpDefaultDocument")]
		private readonly EntityCollection<AuditStrategyItem> _auditStrategyItems;
		
		/// <summary>
		/// Gets a collection containing all the AuditStrategyItems associated with this WpDefaultDocument.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public EntityCollection<AuditStrategyItem> AuditStrategyItems {
			get {
				return this.Get(_auditStrategyItems);
			}
		}
		
		/// <summary>
		/// This is the child side of WpDefaultDocuments, which lets one default document own others
		/// as a tree.
		/// </summary>
		[ReverseAssociation("WpDefaultDocuments")]
		private readonly EntityHolder<WpDefaultDocument> _parentDefaultDocument;
		
		/// <summary>
		/// Gets or sets the ParentDefaultDocument associated with this WpDefaultDocument.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public WpDefaultDocument ParentDefaultDocument {
			get {
				return this.Get(_parentDefaultDocument);
			}
			set {
				this.Set(_parentDefaultDocument, value);
			}
		}

		
		[ReverseAssociation("WpDefaultDocument")]
		private readonly EntityHolder<WpDefaultFolder> _wpDefaultFolder;
		
		/// <summary>
		/// Gets or sets the WpDefaultFolder associated with this WpDefaultDocument.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public WpDefaultFolder WpDefaultFolder {
			get {
				return this.Get(_wpDefaultFolder);
			}
			set {
				this.Set(_wpDefaultFolder, value);
			}
		}

		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the Name value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String Name {
			get {
				// The getter and setter of each property pass the same string to LightSpeed.
				// Change them only together.
				return this.Get(ref _name, "7CED4C243877C57D");
			
			}
			set {
				this.Set(ref _name, value, "7CED4C243877C57D");
			}
		}
		
		/// <summary>
		/// Gets or sets the ShortName value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String ShortName {
			get {
				return this.Get(ref _shortName, "2EEE1D731878CE30");
			
			}
			set {
				this.Set(ref _shortName, value, "2EEE1D731878CE30");
			}
		}
		
		/// <summary>
		/// Gets or sets the Hint value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String Hint {
			get {
				return this.Get(ref _hint, "2EEE43731878CE30");
			
			}
			set {
				this.Set(ref _hint, value, "2EEE43731878CE30");
			}
		}
		
		/// <summary>
		/// Gets or sets the FolderName value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String FolderName {
			get {
				return this.Get(ref _folderName, "38183045227F99");
			
			}
			set {
				this.Set(ref _folderName, value, "38183045227F99");
			}
		}
		
		/// <summary>
		/// Gets or sets the Position value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Position {
			get {
				return this.Get(ref _position, "3819383B22749D");
			
			}
			set {
				this.Set(ref _position, value, "3819383B22749D");
			}
		}
		
		/// <summary>
		/// Gets or sets the ClassNameSpace value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String ClassNameSpace {
			get {
				return this.Get(ref _classNameSpace, "35FB372F128EEE28");
			
			}
			set {
				this.Set(ref _classNameSpace, value, "35FB372F128EEE28");
			}
		}
		
		/// <summary>
		/// Gets or sets the ClassName value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String ClassName {
			get {
				return this.Get(ref _className, "35FB3F2F128EEE28");
			
			}
			set {
				this.Set(ref _className, value, "35FB3F2F128EEE28");
			}
		}
		
		/// <summary>
		/// Gets or sets the CanJobBePlanned value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool CanJobBePlanned {
			get {
				return this.Get(ref _canJobBePlanned, "1D2B0CED39322E47");
			
			}
			set {
				this.Set(ref _canJobBePlanned, value, "1D2B0CED39322E47");
			}
		}
		
		/// <summary>
		/// Gets or sets the HasChangeableName value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool HasChangeableName {
			get {
				return this.Get(ref _hasChangeableName, "3F084B2B1D0F2B5C");
			
			}
			set {
				this.Set(ref _hasChangeableName, value, "3F084B2B1D0F2B5C");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsJobOptional value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsJobOptional {
			get {
				return this.Get(ref _isJobOptional, "1A330A1829327F505923");
			
			}
			set {
				this.Set(ref _isJobOptional, value, "1A330A1829327F505923");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsWorkflowItem value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsWorkflowItem {
			get {
				return this.Get(ref _isWorkflowItem, "1C210B13392F475D");
			
			}
			set {
				this.Set(ref _isWorkflowItem, value, "1C210B13392F475D");
			}
		}
		
		/// <summary>
		/// Gets or sets the PreHeader value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String PreHeader {
			get {
				return this.Get(ref _preHeader, "200D062120215F475D");
			
			}
			set {
				this.Set(ref _preHeader, value, "200D062120215F475D");
			}
		}
		
		/// <summary>
		/// Gets or sets the NeedsPermission value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool NeedsPermission {
			get {
				return this.Get(ref _needsPermission, "1716021F3D293F5E5F0D");
			
			}
			set {
				this.Set(ref _needsPermission, value, "1716021F3D293F5E5F0D");
			}
		}
		
		/// <summary>
		/// Gets or sets the PrefixFolderNumbering value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String PrefixFolderNumbering {
			get {
				return this.Get(ref _prefixFolderNumbering, "350F173F68230E511828143F1D5E");
			
			}
			set {
				this.Set(ref _prefixFolderNumbering, value, "350F173F68230E511828143F1D5E");
			}
		}
		
		/// <summary>
		/// Gets or sets the Mapping value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Mapping {
			get {
				return this.Get(ref _mapping, "7D497F426A4D785C");
			
			}
			set {
				this.Set(ref _mapping, value, "7D497F426A4D785C");
			}
		}
		
		/// <summary>
		/// Gets or sets the Version value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Version {
			get {
				return this.Get(ref _version, "7D49903A789B686F");
			
			}
			set {
				this.Set(ref _version, value, "7D49903A789B686F");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsAccountingRelevant value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsAccountingRelevant {
			get {
				return this.Get(ref _isAccountingRelevant, "363C225B66341F4E633B2B2F4C561B1F3D480B");
			
			}
			set {
				this.Set(ref _isAccountingRelevant, value, "363C225B66341F4E633B2B2F4C561B1F3D480B");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsSumGuv value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsSumGuv {
			get {
				return this.Get(ref _isSumGuv, "192F27803932265F592C20303B");
			
			}
			set {
				this.Set(ref _isSumGuv, value, "192F27803932265F592C20303B");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsSumElage value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsSumElage {
			get {
				return this.Get(ref _isSumElage, "192F288029323D68393C3F32");
			
			}
			set {
				this.Set(ref _isSumElage, value, "192F288029323D68393C3F32");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsSumBilanz value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsSumBilanz {
			get {
				return this.Get(ref _isSumBilanz, "192F288042363D681538");
			
			}
			set {
				this.Set(ref _isSumBilanz, value, "192F288042363D681538");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsSumVlage value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsSumVlage {
			get {
				return this.Get(ref _isSumVlage, "192F288042332F5F59423C338E69096751");
			
			}
			set {
				this.Set(ref _isSumVlage, value, "192F288042332F5F59423C338E69096751");
			}
		}
		
		/// <summary>
		/// Gets or sets the ParentDefaultDocumentId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.Guid> ParentDefaultDocumentId {
			get {
				return this.Get(ref _parentDefaultDocumentId, "3E1B1A163F220C43281B0B78522E4F3F4A3E7968612E");
			
			}
			set {
				this.Set(ref _parentDefaultDocumentId, value, "3E1B1A163F220C43281B0B78522E4F3F4A3E7968612E");
			}
		}
		#endregion
		
		#region Calculated Properties
		
		/// <summary>
		/// This joins namespace and class name with a dot only when both are non-empty. For
		/// example, "A.B" and "C" give "A.B.C". Otherwise ClassName is returned as it is, which may
		/// be empty or null.
		/// </summary>
		public global::System.String FullClassName {
			get {
				if (!global::System.String.IsNullOrEmpty(ClassNameSpace) && !global::System.String.IsNullOrEmpty(ClassName)) {
					return global::System.String.Join(".", new global::System.String[] { ClassNameSpace, ClassName });
				}
				return ClassName;
			}
		}
		
		/// <summary>
		/// This is true only for the row whose Id equals UsedDefinedWpDefaultDocumentId.
		/// </summary>
		public bool IsUserDefined {
			get {
				return Id == UsedDefinedWpDefaultDocumentId;
			}
		}
		
		/// <summary>
		/// Name and namespace must both match exactly, using ordinal, case-sensitive string
		/// equality. A null documentClass throws NullReferenceException. A fresh instance never
		/// matches, because its empty ClassName differs from any Type.Name. A type with no
		/// namespace reports null, which also differs from an empty ClassNameSpace.
		/// </summary>
		public bool IsDefaultDocumentOf(global::System.Type documentClass) {
			// Class names are compared first, so the namespace is checked only when the names
			// agree.
			if (ClassName == documentClass.Name) {
				return ClassNameSpace == documentClass.Namespace;
			}
			return false;
		}
		#endregion
		
		#region Abstract members
		#endregion
	}
#endregion

}
