using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210128120600)]
    public class AddKonzernrechnungslegungspflichtPage : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            var rForm = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht,
                "WpDocument", "WpDocument", "WpDocument", string.Empty, 0, "user_defined_id", Interface.Enumeration.DbType.admin.ToString(),
                false, false, false, WpDefaultDocumentGuid.MenuI, false, string.Empty, false));

            var result = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht.ToString());
        }
    }
}
