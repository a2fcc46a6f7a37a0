using System;
using System.CodeDom.Compiler;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Validation;
using System.ComponentModel;

namespace GarlaLio.Models {
	[Table(IdentityMethod = IdentityMethod.GuidComb)] // Ensures that GUID values are clustered sequentially to minimize database fragmentation
	///<summary>
	///JapAttachment
	///</summary>
	[Serializable]
	[DataObject]
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class JapAttachment : Entity<Guid> {
		
		/// <summary>Field name for <see cref="FileName" />.</summary>
		public const string FileNameField = "FileName";
		
		/// <summary>Field name for <see cref="FileContent" />.</summary>
		public const string FileContentField = "FileContent";
		
		/// <summary>Field name for <see cref="IsOpened" />.</summary>
		public const string IsOpenedField = "IsOpened";
		
		/// <summary>Field name for <see cref="TempFilename" />.</summary>
		public const string TempFilenameField = "TempFilename";
		
		/// <summary>Field name for <see cref="FileTimeStamp" />.</summary>
		public const string FileTimeStampField = "FileTimeStamp";
		
		/// <summary>Field name for <see cref="Context" />.</summary>
		public const string ContextField = "Context";
		
		/// <summary>Field name for <see cref="JahresabschlussId" />.</summary>
		public const string JahresabschlussIdField = "JahresabschlussId";
		
		[ReverseAssociation("JapAttachments")]
		private readonly EntityHolder<Jahresabschluss> _jahresabschluss = new EntityHolder<Jahresabschluss>();
		
		[ValidateLength(0, 250)]
		private string _fileName;
		private byte[] _fileContent;
		[Transient] private bool _isOpened;
		[Transient]
		[ValidateLength(0, 1024)]
		private string _tempFilename;
		[Transient] private DateTime? _fileTimeStamp;
		[ValidateLength(0, 250)]
		private string _context;
		private Guid _jahresabschlussId;
		
		///<summary>
		///Primary constructor for JapAttachment
		///</summary>
		public JapAttachment() {
			this.FileName = String.Empty;
			this.Context = String.Empty;
		}
		
		///<summary>
		///Secondary constructor for JapAttachment
		///</summary>
		public JapAttachment(string filename)
			: this() {
			if (filename.HasValue()) {
				this.FileName = filename.GetFileNameShort();
				this.TempFilename = filename;
				this.FileContent = filename.GetFileContent();
			}
		}
		
		///<summary>
		///Secondary constructor for JapAttachment
		///</summary>
		public JapAttachment(string filename, string context)
			: this(filename) {
			this.Context = context;
		}
		
		/// <summary>Gets or sets the <see cref="Jahresabschluss" /> entity referenced by this <see cref="JapAttachment" />.</summary>
		public Jahresabschluss Jahresabschluss {
			[System.Diagnostics.DebuggerNonUserCode]
			get { return Get(_jahresabschluss); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(_jahresabschluss, value); }
		}

		/// <summary>Gets or sets the <c>FileName</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string FileName {
			get { return Get(ref _fileName, "FileName"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _fileName, value, "FileName"); }
		}
		
		/// <summary>Gets or sets the <c>FileContent</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public byte[] FileContent {
			get { return Get(ref _fileContent, "FileContent"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _fileContent, value, "FileContent"); }
		}
		
		/// <summary>Gets or sets the <c>IsOpened</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsOpened {
			get { return Get(ref _isOpened, "IsOpened"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isOpened, value, "IsOpened"); }
		}
		
		/// <summary>Gets or sets the <c>TempFilename</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string TempFilename {
			get { return Get(ref _tempFilename, "TempFilename"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _tempFilename, value, "TempFilename"); }
		}
		
		/// <summary>Gets or sets the <c>FileTimeStamp</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public DateTime? FileTimeStamp {
			get { return Get(ref _fileTimeStamp, "FileTimeStamp"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _fileTimeStamp, value, "FileTimeStamp"); }
		}
		
		/// <summary>Gets or sets the <c>Context</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string Context {
			get { return Get(ref _context, "Context"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _context, value, "Context"); }
		}
		
		/// <summary>Gets or sets the <c>JahresabschlussId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public Guid JahresabschlussId {
			get { return Get(ref _jahresabschlussId, "JahresabschlussId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _jahresabschlussId, value, "JahresabschlussId"); }
		}

		///<summary>
		///Update the binary file
		///</summary>
		public void UpdateFileContent(string filename) {
			if (filename.HasValue()) {
				this.FileContent = filename.GetFileContent();
			}
		}
	}
}
