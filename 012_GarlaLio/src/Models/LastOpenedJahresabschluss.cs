using System;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;

namespace GarlaLio.Models {
	
#region LastOpenedJahresabschluss
///<summary>
///Represents a LastOpenedJahresabschluss entity in the database.
///</summary>
[global::System.Serializable]
[global::System.ComponentModel.DataObject]
[global::System.CodeDom.Compiler.GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
public class LastOpenedJahresabschluss
	:  Entity<global::System.Guid> {
		
		#region Fields
		
		/// <summary>
		/// Identifies the LastAccess field.
		/// </summary>
		public const string LastAccessField = "LastAccess";
		
		/// <summary>
		/// LastAccess is a non-nullable DateTime, so it holds DateTime.MinValue until it is set.
		/// Orderings by last access see unset rows as the oldest.
		/// </summary>
		private global::System.DateTime _lastAccess;
		
		/// <summary>
		/// Identifies the UserIdentity field.
		/// </summary>
		public const string UserIdentityField = "UserIdentity";
		
		/// <summary>
		/// The user identity is limited to 250 characters. It is not required, so null passes
		/// validation.
		/// </summary>
		[ValidateLength(0, 250)]
		private global::System.String _userIdentity;
		
		/// <summary>
		/// Identifies the MandantName field.
		/// </summary>
		public const string MandantNameField = "MandantName";
		
		/// <summary>
		/// MandantName allows up to 400 characters, a wider limit than the 250 used by the other
		/// string fields in these entities.
		/// </summary>
		[ValidateLength(0, 400)]
		private global::System.String _mandantName;
		
		/// <summary>
		/// Identifies the Stichtag field.
		/// </summary>
		public const string StichtagField = "Stichtag";
		
		/// <summary>
		/// Null means no Stichtag was recorded for this entry.
		/// </summary>
		private global::System.Nullable<global::System.DateTime> _stichtag;
		
		/// <summary>
		/// Identifies the JahresabschlussId field.
		/// </summary>
		public const string JahresabschlussIdField = "JahresabschlussId";
		
		/// <summary>
		/// This is nullable, so an entry may keep MandantName and Stichtag without a linked
		/// Jahresabschluss.
		/// </summary>
		private global::System.Nullable<global::System.Guid> _jahresabschlussId;
		
		#endregion
		
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the LastOpenedJahresabschluss class.
		/// </summary>
		public LastOpenedJahresabschluss() {
		}
		
		#endregion
		
		#region Associations
		
		/// <summary>
		/// The reverse name is singular, which must match the property on Jahresabschluss that
		/// points back here.
		/// </summary>
		[ReverseAssociation("LastOpenedJahresabschluss")]
		private readonly EntityHolder<Jahresabschluss> _jahresabschluss = new EntityHolder<Jahresabschluss>();
		
		/// <summary>
		/// Gets or sets the Jahresabschluss associated with this LastOpenedJahresabschluss.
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

		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the LastAccess value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.DateTime LastAccess {
			get {
				return this.Get(ref _lastAccess, "3700390A2417055D5E0D");
			
			}
			set {
				this.Set(ref _lastAccess, value, "3700390A2417055D5E0D");
			}
		}
		
		/// <summary>
		/// Gets or sets the UserIdentity value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String UserIdentity {
			get {
				return this.Get(ref _userIdentity, "2037281D29493F44");
			
			}
			set {
				this.Set(ref _userIdentity, value, "2037281D29493F44");
			}
		}
		
		/// <summary>
		/// Gets or sets the MandantName value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.String MandantName {
			get {
				return this.Get(ref _mandantName, "33340D28265B238047122A2A");
			
			}
			set {
				this.Set(ref _mandantName, value, "33340D28265B238047122A2A");
			}
		}
		
		/// <summary>
		/// Gets or sets the Stichtag value.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public global::System.Nullable<global::System.DateTime> Stichtag {
			get {
				return this.Get(ref _stichtag, "321D3C24271E1B7132252236");
			
			}
			set {
				this.Set(ref _stichtag, value, "321D3C24271E1B7132252236");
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
		#endregion
		
		#region Abstract members
		#endregion
	}
#endregion

}
