using System;
using System.CodeDom.Compiler;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Validation;
using System.ComponentModel;

namespace GarlaLio.Models {
	[Table(IdentityMethod = IdentityMethod.GuidComb)] // Ensures that GUID values are clustered sequentially to minimize database fragmentation
	///<summary>
	///TemplateData
	///</summary>
	[Serializable]
	[DataObject]
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class TemplateData : Entity<Guid> {
		
		/// <summary>Field name for <see cref="FilePath" />.</summary>
		public const string FilePathField = "FilePath";
		
		/// <summary>Field name for <see cref="FileName" />.</summary>
		public const string FileNameField = "FileName";
		
		/// <summary>Field name for <see cref="FileContent" />.</summary>
		public const string FileContentField = "FileContent";
		
		/// <summary>Field name for <see cref="CreatedOn" />.</summary>
		public const string CreatedOnField = "CreatedOn";
		
		/// <summary>Field name for <see cref="UpdatedOn" />.</summary>
		public const string UpdatedOnField = "UpdatedOn";
		
		/// <summary>Field name for <see cref="ReleasedOn" />.</summary>
		public const string ReleasedOnField = "ReleasedOn";
		
		[ValidateLength(0, 1024)]
		private string _filePath;
		[ValidateLength(0, 256)]
		private string _fileName;
		private byte[] _fileContent;
		private DateTime _createdOn;
		private DateTime? _updatedOn;
		private DateTime? _releasedOn;
		
		///<summary>
		///Primary constructor for TemplateData
		///</summary>
		public TemplateData() {
		}
		
		///<summary>
		///Secondary constructor for TemplateData
		///</summary>
		public TemplateData(System.IO.FileInfo _fileInfo) {
			var fileName = this.ExtractFilename(_fileInfo);
			var filePath = this.ExtractFilepath(_fileInfo);
			this.FileName = fileName;
			this.FilePath = filePath;
			this.FileContent = _fileInfo.FullName.GetFileContent();
			this.CreatedOn = _fileInfo.GetFileCreationDateTime();
		}

		/// <summary>Gets or sets the <c>FilePath</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string FilePath {
			get { return Get(ref _filePath, "FilePath"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _filePath, value, "FilePath"); }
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
		
		/// <summary>Gets or sets the <c>CreatedOn</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public DateTime CreatedOn {
			get { return Get(ref _createdOn, "CreatedOn"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _createdOn, value, "CreatedOn"); }
		}
		
		/// <summary>Gets or sets the <c>UpdatedOn</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public DateTime? UpdatedOn {
			get { return Get(ref _updatedOn, "UpdatedOn"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _updatedOn, value, "UpdatedOn"); }
		}
		
		/// <summary>Gets or sets the <c>ReleasedOn</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public DateTime? ReleasedOn {
			get { return Get(ref _releasedOn, "ReleasedOn"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _releasedOn, value, "ReleasedOn"); }
		}

		private string ExtractFilename(System.IO.FileInfo _fileinfo) {
			var fileName = String.Empty;
			if(_fileinfo != null) {
				var file = _fileinfo.FullName.Replace("\\", "/");
				file = file.Replace(System.Windows.Forms.Application.StartupPath.Replace("\\", "/"), "");
				while(file.IndexOf("/") == 0) {
					file = file.Substring(1, file.Length - 1);
				}
				if(file.Length < 4) {
					file = "ERR";
				}
				if(!String.IsNullOrWhiteSpace(file)) {
					fileName = file;
				}
			}
			return fileName;
		}

		private string ExtractFilepath(System.IO.FileInfo _fileinfo) {
			var filePath = String.Empty;
			if(_fileinfo != null) {
				filePath = _fileinfo.DirectoryName;
			}
			return filePath;
		}
	}
}
