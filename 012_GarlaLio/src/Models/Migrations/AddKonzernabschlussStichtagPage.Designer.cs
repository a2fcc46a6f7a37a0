using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210225095700)]
    public class AddKonzernabschlussStichtagPage : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            var rForm = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentKonzernGuid.KonzernabschlussStichtag,
                "WpKonzernabschlussStichtag", "WpKonzernabschlussStichtag", "WpKonzernabschlussStichtag", string.Empty, 0, null, Interface.Enumeration.DbType.admin.ToString(),
                false, false, false, WpDefaultDocumentGuid.MenuVI, false, string.Empty, false));

            var result = db.DeleteEntityByDocumentTypeId(WpDefaultDocumentKonzernGuid.KonzernabschlussStichtag.ToString());
        }
    }
}
