using System;
using System.CodeDom.Compiler;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using System.ComponentModel;

namespace GarlaLio.Models {
	[Table(IdentityMethod = IdentityMethod.GuidComb)] // Ensures that GUID values are clustered sequentially to minimize database fragmentation
	///<summary>
	///DbInfo
	///This entity reflects the golbal ID of the database
	///</summary>
	[Serializable]
	[DataObject]
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class DbInfo : Entity<Guid> {
		
		/// <summary>Field name for <see cref="DatabaseId" />.</summary>
		public const string DatabaseIdField = "DatabaseId";
		
		private Guid _databaseId;
		
		///<summary>
		///Primary constructor for DbInfo
		///</summary>
		public DbInfo() {
		}

		/// <summary>Gets or sets the <c>DatabaseId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public Guid DatabaseId {
			get { return Get(ref _databaseId, "DatabaseId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _databaseId, value, "DatabaseId"); }
		}
	}
}
