using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210205152400)]
    public class AddKonsolidierungskreisPage : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            var rForm = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentKonzernGuid.Konsolidierungskreis,
                "Konsolidierungskreisverzeichnis", "Konsolidierungskreisverzeichnis", "WpKonsolidierungskreisverzeichnis", string.Empty, 0, "user_defined_id", Interface.Enumeration.DbType.admin.ToString(),
                false, false, false, WpDefaultDocumentGuid.MenuIII, false, string.Empty, false));

            var result = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentKonzernGuid.Konsolidierungskreis.ToString());
        }
    }
}
