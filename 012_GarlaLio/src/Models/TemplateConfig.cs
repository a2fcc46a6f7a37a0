using System;
using System.CodeDom.Compiler;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Validation;
using System.ComponentModel;

namespace GarlaLio.Models {
	[Table(IdentityMethod = IdentityMethod.GuidComb)] // Ensures that GUID values are clustered sequentially to minimize database fragmentation
	///<summary>
	///TemplateConfig
	///</summary>
	[Serializable]
	[DataObject]
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class TemplateConfig : Entity<Guid> {
		
		/// <summary>Field name for <see cref="Version" />.</summary>
		public const string VersionField = "Version";
		
		/// <summary>Field name for <see cref="VersionDate" />.</summary>
		public const string VersionDateField = "VersionDate";
		
		/// <summary>Field name for <see cref="UsedDatabase" />.</summary>
		public const string UsedDatabaseField = "UsedDatabase";
		
		/// <summary>Field name for <see cref="SourceDirectory" />.</summary>
		public const string SourceDirectoryField = "SourceDirectory";
		
		private long? _version;
		private DateTime? _versionDate;
		private int _usedDatabase;
		[ValidateLength(0, 1024)]
		private string _sourceDirectory;
		
		///<summary>
		///Primary constructor for TemplateConfig
		///</summary>
		public TemplateConfig() {
			this.VersionDate = DateTime.Now;
			if(String.IsNullOrWhiteSpace(this.SourceDirectory)) {
				this.SourceDirectory = "ProduktEntwicklung\\Vorlagen";
			}
		}

		/// <summary>Gets or sets the <c>Version</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public long? Version {
			get { return Get(ref _version, "Version"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _version, value, "Version"); }
		}
		
		/// <summary>Gets or sets the <c>VersionDate</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public DateTime? VersionDate {
			get { return Get(ref _versionDate, "VersionDate"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _versionDate, value, "VersionDate"); }
		}
		
		/// <summary>Gets or sets the <c>UsedDatabase</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public int UsedDatabase {
			get { return Get(ref _usedDatabase, "UsedDatabase"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _usedDatabase, value, "UsedDatabase"); }
		}
		
		/// <summary>Gets or sets the <c>SourceDirectory</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public string SourceDirectory {
			get { return Get(ref _sourceDirectory, "SourceDirectory"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _sourceDirectory, value, "SourceDirectory"); }
		}

		///<summary>
		///Property for internal consistency checks
		///</summary>
		public bool CanBeUsed {
			get {
				var version = this.Version;
				if (version.HasValue) {
					var versionDate = this.VersionDate;
					if (versionDate.HasValue) {
						return true;
					}
				}
				return false;
			}
		}
	}
}
