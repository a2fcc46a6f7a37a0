using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210225164900)]
    public class AddKonzernrichtliniePage : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            var rForm = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentKonzernGuid.Konzernrichtlinie,
                "WpKonzernRl", "WpKonzernRl", "WpKonzernRl", string.Empty, 0, null, Interface.Enumeration.DbType.admin.ToString(),
                false, false, false, WpDefaultDocumentGuid.MenuIII, false, string.Empty, false));

            var result = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentKonzernGuid.Konzernrichtlinie.ToString());
        }
    }
}
