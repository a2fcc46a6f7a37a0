/*
 * Deletes duplicate documents. A row is removed when another row with the same default document
 * and Jahresabschluss has a lower Id, so of ids a < b < c only a stays. Documents of the
 * UserDefined default document are never removed.
 */
using System.ComponentModel;
using System.Linq;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

using GarlaLio.Interface.Constants;

namespace MigrationManager
{
	[Migration("20140620165100")]
	[Description("RemoveDuplicateDocuments")]
	public class RemoveDuplicateDocuments : Migration
	{
		
		public override void Up()
		{
			var sql = "delete from d1 from WpDocuments d1, WpDocuments d2 where d1.WpDefaultDocumentId = d2.WpDefaultDocumentId and d1.JahresabschlussId = d2.JahresabschlussId and d1.WpDefaultDocumentId <> '" + WpDefaultDocumentGuid.UserDefined + "' and d1.Id > d2.Id";
			ExecuteNativeCommand(sql);
		}
		
		public override void Down()
		{
			
		}
	}
}
