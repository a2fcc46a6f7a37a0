using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210217160600)]
    public class AddSchuldenkonsolidierungPage : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            var rForm = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentKonzernGuid.Schuldenkonsolidierung,
                "Schuldenkonsolidierung", "Schuldenkonsolidierung", "WpKonsolidierungskreisverzeichnis", string.Empty, 0, null, Interface.Enumeration.DbType.admin.ToString(),
                false, false, false, WpDefaultDocumentGuid.MenuVII, false, string.Empty, false));

            var result = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentKonzernGuid.Schuldenkonsolidierung.ToString());
        }
    }
}
