using System;
using System.CodeDom.Compiler;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Validation;
using System.ComponentModel;

namespace GarlaLio.Models {
	///<summary>
	///DocumentSession
	///</summary>
	[Serializable]
	[DataObject]
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class DocumentSession : Entity<Guid> {
		
		/// <summary>Field name for <see cref="UserIdentity" />.</summary>
		public const string UserIdentityField = "UserIdentity";
		
		/// <summary>Field name for <see cref="LastAccess" />.</summary>
		public const string LastAccessField = "LastAccess";
		
		/// <summary>Field name for <see cref="WpDocumentId" />.</summary>
		public const string WpDocumentIdField = "WpDocumentId";
		
		/// <summary>Field name for <see cref="ProcessId" />.</summary>
		public const string ProcessIdField = "ProcessId";
		
		[ValidateLength(0, 250)]
		private string _userIdentity;
		private DateTime _lastAccess;
		private Guid? _wpDocumentId;
		private int _processId;
		
		///<summary>
		///Primary constructor for DocumentSession
		///</summary>
		public DocumentSession() {
		}

		/// <summary>Gets or sets the <c>UserIdentity</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string UserIdentity {
			get { return Get(ref _userIdentity, "UserIdentity"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _userIdentity, value, "UserIdentity"); }
		}
		
		/// <summary>Gets or sets the <c>LastAccess</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public DateTime LastAccess {
			get { return Get(ref _lastAccess, "LastAccess"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _lastAccess, value, "LastAccess"); }
		}
		
		/// <summary>Gets or sets the <c>WpDocumentId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public Guid? WpDocumentId {
			get { return Get(ref _wpDocumentId, "WpDocumentId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _wpDocumentId, value, "WpDocumentId"); }
		}
		
		/// <summary>Gets or sets the <c>ProcessId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public int ProcessId {
			get { return Get(ref _processId, "ProcessId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _processId, value, "ProcessId"); }
		}
	}
}
