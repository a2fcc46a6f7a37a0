using System;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;

namespace GarlaLio.Models {
	
#region TimeManagementItem
///<summary>
///Represents a TimeManagementItem entity in the database.
///</summary>
[global::System.Serializable]
[global::System.ComponentModel.DataObject]
[global::System.CodeDom.Compiler.GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
public class TimeManagementItem
	:  Entity<global::System.Guid> {
		
		#region Fields
		
		/// <summary>
		/// Identifies the EstimatedHours field.
		/// </summary>
		public const string EstimatedHoursField = "EstimatedHours";
		
		private double _estimatedHours;

		/// <summary>
		/// Identifies the UsedHours field.
		/// </summary>
		public const string UsedHoursField = "UsedHours";
		
		private double _usedHours;

		/// <summary>
		/// Identifies the PruefungsTeamMitgliedId field.
		/// </summary>
		public const string PruefungsTeamMitgliedIdField = "PruefungsTeamMitgliedId";
		
		/// <summary>
		/// Presence is not validated for this key. An unset Guid.Empty therefore passes validation
		/// here, and the link is expected through the PruefungsTeamMitglied association.
		/// </summary>
		[DependentAttribute(ValidatePresence=false)]
		private global::System.Guid _pruefungsTeamMitgliedId;

		/// <summary>
		/// Identifies the WpDocumentId field.
		/// </summary>
		public const string WpDocumentIdField = "WpDocumentId";
		
		/// <summary>
		/// This is nullable because an item may refer to a default document without a concrete
		/// WpDocument. WpDefaultDocumentId, by contrast, is not nullable.
		/// </summary>
		private global::System.Nullable<global::System.Guid> _wpDocumentId;

		/// <summary>
		/// Identifies the WpDefaultDocumentId field.
		/// </summary>
		public const string WpDefaultDocumentIdField = "WpDefaultDocumentId";
		
		/// <summary>
		/// This is a non-nullable Guid, so every item carries a default document id. Until it is
		/// set, the id is Guid.Empty.
		/// </summary>
		private global::System.Guid _wpDefaultDocumentId;

		/// <summary>
		/// Identifies the PruefungsTeamMitgliedArchivId field.
		/// </summary>
		public const string PruefungsTeamMitgliedArchivIdField = "PruefungsTeamMitgliedArchivId";
		
		/// <summary>
		/// This is an optional second link to a team member, kept apart from
		/// PruefungsTeamMitgliedId. Null means no such link is set.
		/// </summary>
		private global::System.Nullable<global::System.Guid> _pruefungsTeamMitgliedArchivId;

		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the TimeManagementItem class.
		/// </summary>
		public TimeManagementItem() {
			// set defaults
			this.EstimatedHours = 0;
			// Both hour counts start at zero. EstimatedHoursAsString then shows an empty string
			// for a new item.
			this.UsedHours = 0;
		}
		
		#endregion
		
		#region Associations
		
		[ReverseAssociation("TimeManagementItems")]
		private readonly EntityHolder<PruefungsTeamMitglied> _pruefungsTeamMitglied = new EntityHolder<PruefungsTeamMitglied>();
		
		/// <summary>
		/// Gets or sets the PruefungsTeamMitglied associated with this TimeManagementItem.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public PruefungsTeamMitglied PruefungsTeamMitglied {
			get {
				return this.Get(_pruefungsTeamMitglied);
			}
			set {
				this.Set(_pruefungsTeamMitglied, value);
			}
		}
		
		[ReverseAssociation("TimeManagementItems")]
		private readonly EntityHolder<WpDocument> _wpDocument = new EntityHolder<WpDocument>();
		
		/// <summary>
		/// Gets or sets the WpDocument associated with this TimeManagementItem.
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
		
		[ReverseAssociation("TimeManagementItems")]
		private readonly EntityHolder<WpDefaultDocument> _wpDefaultDocument = new EntityHolder<WpDefaultDocument>();
		
		/// <summary>
		/// Gets or sets the WpDefaultDocument associated with this TimeManagementItem.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public WpDefaultDocument WpDefaultDocument {
			get {
				return this.Get(_wpDefaultDocument);
			}
			set {
				this.Set(_wpDefaultDocument, value);
			}
		}
		
		/// <summary>
		/// The reverse name is singular here, unlike the plural "TimeManagementItems" used by the
		/// PruefungsTeamMitglied association above. Both names have to match the other side of
		/// their association.
		/// </summary>
		[ReverseAssociation("TimeManagementItem")]
		private readonly EntityHolder<PruefungsTeamMitglied> _pruefungsTeamMitgliedArchiv = new EntityHolder<PruefungsTeamMitglied>();
		
		/// <summary>
		/// Gets or sets the PruefungsTeamMitgliedArchiv associated with this TimeManagementItem.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public PruefungsTeamMitglied PruefungsTeamMitgliedArchiv {
			get {
				return this.Get(_pruefungsTeamMitgliedArchiv);
			}
			set {
				this.Set(_pruefungsTeamMitgliedArchiv, value);
			}
		}

		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the EstimatedHours value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public double EstimatedHours {
			get {
				return this.Get(ref _estimatedHours, "1A0112290F3228AA5B1E2B12365B4C265B4C60");
			
			}
			set {
				this.Set(ref _estimatedHours, value, "1A0112290F3228AA5B1E2B12365B4C265B4C60");
			}
		}
		
		/// <summary>
		/// Gets or sets the UsedHours value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public double UsedHours {
			get {
				return this.Get(ref _usedHours, "2F0F162F3D2320595E3A3125285B4C6A5B4C60");
			
			}
			set {
				this.Set(ref _usedHours, value, "2F0F162F3D2320595E3A3125285B4C6A5B4C60");
			}
		}
		
		/// <summary>
		/// Gets or sets the PruefungsTeamMitgliedId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Guid PruefungsTeamMitgliedId {
			get {
				return this.Get(ref _pruefungsTeamMitgliedId, "2B0F30220F37202329290C36322123385C36797F143A30281F432B2F0325331D600C6B2E2E");
			
			}
			set {
				this.Set(ref _pruefungsTeamMitgliedId, value, "2B0F30220F37202329290C36322123385C36797F143A30281F432B2F0325331D600C6B2E2E");
			}
		}
		
		/// <summary>
		/// Gets or sets the WpDocumentId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.Guid> WpDocumentId {
			get {
				return this.Get(ref _wpDocumentId, "656C564F58496B5C");
			
			}
			set {
				this.Set(ref _wpDocumentId, value, "656C564F58496B5C");
			}
		}
		
		/// <summary>
		/// Gets or sets the WpDefaultDocumentId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Guid WpDefaultDocumentId {
			get {
				return this.Get(ref _wpDefaultDocumentId, "402B413A5562756C3538374A2A51248541635E");
			
			}
			set {
				this.Set(ref _wpDefaultDocumentId, value, "402B413A5562756C3538374A2A51248541635E");
			}
		}
		
		/// <summary>
		/// Gets or sets the PruefungsTeamMitgliedArchivId value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.Guid> PruefungsTeamMitgliedArchivId {
			get {
				return this.Get(ref _pruefungsTeamMitgliedArchivId, "2B0F30220F37202329290C36322123382E203B4F1B573B2F37181C2831362328326A44");
			
			}
			set {
				this.Set(ref _pruefungsTeamMitgliedArchivId, value, "2B0F30220F37202329290C36322123382E203B4F1B573B2F37181C2831362328326A44");
			}
		}
		#endregion
		
		#region Calculated Properties
		
		/// <summary>
		/// A zero estimate is shown as an empty string, and any other value is formatted. The round
		/// trip holds for zero: 0 gives "", and "" gives 0.
		/// </summary>
		public global::System.String EstimatedHoursAsString {
			get {
				return ((EstimatedHours) != 0) ? (EstimatedHours.ToString("101C1C27241B")) : (""); 
			}
			set {
				// Only the exact empty string maps back to 0. Whitespace or null falls through to
				// Double.Parse.
				if ((value) == (""))  {
					EstimatedHours = 0;
				}
				else {
					// Double.Parse uses the current culture and throws FormatException on text it
					// cannot read. A null value throws ArgumentNullException, and that happens
					// before EstimatedHours changes.
					EstimatedHours = global::System.Double.Parse(value);
				}
			}
		}
		#endregion
		
		#region Abstract members
		#endregion
	}
#endregion

}
