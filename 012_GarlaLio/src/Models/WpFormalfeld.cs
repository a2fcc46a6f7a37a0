using System;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;

namespace GarlaLio.Models {
	
#region WpFormalfeld
///<summary>
///Represents a WpFormalfeld entity in the database.
///</summary>
[global::System.Serializable]
[global::System.ComponentModel.DataObject]
[global::System.CodeDom.Compiler.GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
[Table("WpFormalfelder")]
public class WpFormalfeld
	:  Entity<global::System.Guid> {
		
		#region Fields
		
		/// <summary>
		/// Identifies the IsFinished field.
		/// </summary>
		public const string IsFinishedField = "IsFinished";
		
		private bool _isFinished;
		
		/// <summary>
		/// Identifies the EditedBy field.
		/// </summary>
		public const string EditedByField = "EditedBy";
		
		[ValidateLength(0, 250)]
		private global::System.String _editedBy;
		
		/// <summary>
		/// Identifies the EditedAt field.
		/// </summary>
		public const string EditedAtField = "EditedAt";
		
		/// <summary>
		/// Null means no edit time is recorded. The same applies to ApprovedAt and ReviewedAt.
		/// </summary>
		private global::System.Nullable<global::System.DateTime> _editedAt;
		
		/// <summary>
		/// Identifies the ApprovedBy field.
		/// </summary>
		public const string ApprovedByField = "ApprovedBy";
		
		[ValidateLength(0, 250)]
		private global::System.String _approvedBy;
		
		/// <summary>
		/// Identifies the ApprovedAt field.
		/// </summary>
		public const string ApprovedAtField = "ApprovedAt";
		
		private global::System.Nullable<global::System.DateTime> _approvedAt;
		
		/// <summary>
		/// Identifies the ReviewedBy field.
		/// </summary>
		public const string ReviewedByField = "ReviewedBy";
		
		[ValidateLength(0, 250)]
		private global::System.String _reviewedBy;
		
		/// <summary>
		/// Identifies the ReviewedAt field.
		/// </summary>
		public const string ReviewedAtField = "ReviewedAt";
		
		private global::System.Nullable<global::System.DateTime> _reviewedAt;
		
		/// <summary>
		/// Identifies the FolderName field.
		/// </summary>
		public const string FolderNameField = "FolderName";
		
		[ValidateLength(0, 250)]
		private global::System.String _folderName;
		
		/// <summary>
		/// Identifies the ContextId field.
		/// </summary>
		public const string ContextIdField = "ContextId";
		
		[ValidateLength(0, 250)]
		private global::System.String _contextId;
		
		/// <summary>
		/// Identifies the IsRedundant field.
		/// </summary>
		public const string IsRedundantField = "IsRedundant";
		
		private bool _isRedundant;
		
		/// <summary>
		/// Identifies the IsFolderNameReadonly field.
		/// </summary>
		public const string IsFolderNameReadonlyField = "IsFolderNameReadonly";
		
		private bool _isFolderNameReadonly;
		
		/// <summary>
		/// Identifies the IsApproved field.
		/// </summary>
		public const string IsApprovedField = "IsApproved";
		
		private bool _isApproved;
		
		/// <summary>
		/// Identifies the JahresabschlussId field.
		/// </summary>
		public const string JahresabschlussIdField = "JahresabschlussId";
		
		/// <summary>
		/// This is nullable, so a formal field may exist without a linked Jahresabschluss.
		/// </summary>
		private global::System.Nullable<global::System.Guid> _jahresabschlussId;
		
		/// <summary>
		/// Identifies the WpDocumentId field.
		/// </summary>
		public const string WpDocumentIdField = "WpDocumentId";
		
		/// <summary>
		/// Presence is not validated for the document key, so Guid.Empty passes. The WpDocument
		/// association is the link meant to supply it.
		/// </summary>
		[DependentAttribute(ValidatePresence=false)]
		private global::System.Guid _wpDocumentId;
		
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the WpFormalfeld class.
		/// </summary>
		public WpFormalfeld() {
			// The holders are created before the defaults are set, because the association getters
			// and setters need them.
			this._jahresabschluss = new EntityHolder<Jahresabschluss>();
			this._wpDocument = new EntityHolder<WpDocument>();
			// set defaults
			this.OpenTasks = new global::System.Collections.ObjectModel.ObservableCollection<string>();
			// EditedBy and ContextId start empty. ApprovedBy, ReviewedBy and FolderName stay null
			// until they are set.
			this.EditedBy = global::System.String.Empty;
			// The folder name starts read-only. This is the only bool here whose default is true.
			this.IsFolderNameReadonly = true;
			this.ContextId = global::System.String.Empty;
		}
		
		#endregion
		
		#region Associations
		
		[ReverseAssociation("WpFormalfelder")]
		private readonly EntityHolder<Jahresabschluss> _jahresabschluss;
		
		/// <summary>
		/// Gets or sets the Jahresabschluss associated with this WpFormalfeld.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public Jahresabschluss Jahresabschluss {
			get {
				return this.Get(_jahresabschluss);
			}
			set {
				this.Set(_jahresabschluss, value);
			}
		}
		
		[ReverseAssociation("WpFormalfelder")]
		private readonly EntityHolder<WpDocument> _wpDocument;
		
		/// <summary>
		/// Gets or sets the WpDocument associated with this WpFormalfeld.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public WpDocument WpDocument {
			get {
				return this.Get(_wpDocument);
			}
			set {
				this.Set(_wpDocument, value);
			}
		}

		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the IsFinished value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsFinished {
			get {
				return this.Get(ref _isFinished, "192A23061F112A5F5D3C212A322F2B3132173361776B7E7637");
			
			}
			set {
				this.Set(ref _isFinished, value, "192A23061F112A5F5D3C212A322F2B3132173361776B7E7637");
			}
		}
		
		/// <summary>
		/// Gets or sets the EditedBy value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String EditedBy {
			get {
				return this.Get(ref _editedBy, "3E254619120C254416751E207F5F3B26");
			
			}
			set {
				this.Set(ref _editedBy, value, "3E254619120C254416751E207F5F3B26");
			}
		}
		
		/// <summary>
		/// Gets or sets the EditedAt value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.DateTime> EditedAt {
			get {
				return this.Get(ref _editedAt, "3E25461912183F411E540332440F71517B");
			
			}
			set {
				this.Set(ref _editedAt, value, "3E25461912183F411E540332440F71517B");
			}
		}
		
		/// <summary>
		/// Gets or sets the ApprovedBy value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String ApprovedBy {
			get {
				return this.Get(ref _approvedBy, "370A321E1F0821425401");
			
			}
			set {
				this.Set(ref _approvedBy, value, "370A321E1F0821425401");
			}
		}
		
		/// <summary>
		/// Gets or sets the ApprovedAt value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.DateTime> ApprovedAt {
			get {
				return this.Get(ref _approvedAt, "370A321E1F0821427877");
			
			}
			set {
				this.Set(ref _approvedAt, value, "370A321E1F0821427877");
			}
		}
		
		/// <summary>
		/// Gets or sets the ReviewedBy value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String ReviewedBy {
			get {
				return this.Get(ref _reviewedBy, "3A1F321519250C5B4C07");
			
			}
			set {
				this.Set(ref _reviewedBy, value, "3A1F321519250C5B4C07");
			}
		}
		
		/// <summary>
		/// Gets or sets the ReviewedAt value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.DateTime> ReviewedAt {
			get {
				return this.Get(ref _reviewedAt, "3A1F32151925184E6F09");
			
			}
			set {
				this.Set(ref _reviewedAt, value, "3A1F32151925184E6F09");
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
		/// Gets or sets the ContextId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String ContextId {
			get {
				return this.Get(ref _contextId, "38186C663920294F5C");
			
			}
			set {
				this.Set(ref _contextId, value, "38186C663920294F5C");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsRedundant value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsRedundant {
			get {
				return this.Get(ref _isRedundant, "1E2E0B1F239679415D1D17261C2D5E");
			
			}
			set {
				this.Set(ref _isRedundant, value, "1E2E0B1F239679415D1D17261C2D5E");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsFolderNameReadonly value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsFolderNameReadonly {
			get {
				return this.Get(ref _isFolderNameReadonly, "1918052E0F032A4F593A0C2D04112A2C1B0D0E64FC160626283426382A2D6279796B6E6C72666D8E96");
			
			}
			set {
				this.Set(ref _isFolderNameReadonly, value, "1918052E0F032A4F593A0C2D04112A2C1B0D0E64FC160626283426382A2D6279796B6E6C72666D8E96");
			}
		}
		
		/// <summary>
		/// Gets or sets the IsApproved value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public bool IsApproved {
			get {
				return this.Get(ref _isApproved, "1928291F2E1C24485C");
			
			}
			set {
				this.Set(ref _isApproved, value, "1928291F2E1C24485C");
			}
		}
		
		/// <summary>
		/// Gets or sets the JahresabschlussId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.Guid> JahresabschlussId {
			get {
				return this.Get(ref _jahresabschlussId, "353933243B1F2B1E7F31241β337879290Γ2236");
			
			}
			set {
				this.Set(ref _jahresabschlussId, value, "353933243B1F2B1E7F31241β337879290Γ2236");
			}
		}
		
		/// <summary>
		/// Gets or sets the WpDocumentId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Guid WpDocumentId {
			get {
				return this.Get(ref _wpDocumentId, "656C564F58496B5C");
			
			}
			set {
				this.Set(ref _wpDocumentId, value, "656C564F58496B5C");
			}
		}
		#endregion
		
		#region Calculated Properties
		
		public global::System.String UserdefinedFolderNameOrDefault {
			get {
				// An empty FolderName falls back to the name of the linked document. A null
				// FolderName falls back the same way.
				return (!global::System.String.IsNullOrEmpty(FolderName)) ? (FolderName) : (WpDocument.Name); 
			}
			// The setter writes FolderName directly. Assigning "" therefore switches the getter
			// back to the document name.
			set {
				FolderName = value;
			}
		}
		
		/// <summary>
		/// The collection instance never changes. Callers add and remove items on it, and bindings
		/// see the changes through ObservableCollection notifications.
		/// </summary>
		public global::System.Collections.ObjectModel.ObservableCollection<global::System.String> OpenTasks { get; }
		#endregion
		
		#region Abstract members
		#endregion
	}
#endregion

}
