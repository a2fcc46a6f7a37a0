using System;
using System.CodeDom.Compiler;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Validation;
using System.ComponentModel;

namespace GarlaLio.Models {
	[Table(IdentityMethod = IdentityMethod.GuidComb)] // Ensures that GUID values are clustered sequentially to minimize database fragmentation
	///<summary>
	///Logging
	///</summary>
	[Serializable]
	[DataObject]
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class Logging : Entity<Guid> {
		
		/// <summary>Field name for <see cref="Description" />.</summary>
		public const string DescriptionField = "Description";
		
		/// <summary>Field name for <see cref="ActionType" />.</summary>
		public const string ActionTypeField = "ActionType";
		
		/// <summary>Field name for <see cref="UserName" />.</summary>
		public const string UserNameField = "UserName";
		
		/// <summary>Field name for <see cref="JahresabschlussId" />.</summary>
		public const string JahresabschlussIdField = "JahresabschlussId";
		
		/// <summary>Field name for <see cref="CreatedOn" />.</summary>
		public const string CreatedOnField = "CreatedOn";
		
		[ReverseAssociation("Loggings")]
		private readonly EntityHolder<Jahresabschluss> _jahresabschluss = new EntityHolder<Jahresabschluss>();
		
		[ValidateLength(0, 4000)]
		private string _description;
		[ValidateLength(0, 50)]
		private string _actionType;
		[ValidateLength(0, 100)]
		private string _userName;
		private Guid _jahresabschlussId;
		private readonly DateTime _createdOn;
		
		///<summary>
		///Primary constructor for Logging
		///</summary>
		public Logging() {
		}
		
		/// <summary>Gets or sets the <see cref="Jahresabschluss" /> entity referenced by this <see cref="Logging" />.</summary>
		public Jahresabschluss Jahresabschluss {
			[System.Diagnostics.DebuggerNonUserCode]
			get { return Get(_jahresabschluss); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(_jahresabschluss, value); }
		}

		/// <summary>Gets or sets the <c>Description</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string Description {
			get { return Get(ref _description, "Description"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _description, value, "Description"); }
		}
		
		/// <summary>Gets or sets the <c>ActionType</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string ActionType {
			get { return Get(ref _actionType, "ActionType"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _actionType, value, "ActionType"); }
		}
		
		/// <summary>Gets or sets the <c>UserName</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string UserName {
			get { return Get(ref _userName, "UserName"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _userName, value, "UserName"); }
		}
		
		/// <summary>Gets or sets the <c>JahresabschlussId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public Guid JahresabschlussId {
			get { return Get(ref _jahresabschlussId, "JahresabschlussId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _jahresabschlussId, value, "JahresabschlussId"); }
		}
		
		/// <summary>Gets the <c>CreatedOn</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public DateTime CreatedOn {
			get { return _createdOn; }
		}
	}
}
