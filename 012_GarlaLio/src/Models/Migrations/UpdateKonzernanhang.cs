/*
 * Adds one WpDefaultDocumentDependency row with TeilnahmeKonzernabschlusspruefung as the parent
 * and KonzernAnhang as the depending document.
 */
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;
namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20210811141400)]
    public class UpdateKonzernanhang : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
                // Both Guids are written as quoted string literals in the VALUES list, in the
                // column order given.
                db.Execute($"INSERT INTO WpDefaultDocumentDependency(ParentWpDefaultDocumentId,DependingWpDefaultDocumentId) VALUES ('{Constants.WpDefaultDocumentKonzernGuid.TeilnahmeKonzernabschlusspruefung}', '{Constants.WpDefaultDocumentKonzernGuid.KonzernAnhang}')");

        }
    }
}
