/*
 * Clears IsOptional on every WpDocument row whose WpDefaultDocumentId matches one of five Konzern
 * default documents, issuing one UPDATE per Guid in the order listed in Migrate.
 */
using System;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Models.MigrationManagement;
namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20210816124500)]
    public class UpdateJobOptionalKonzern : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            UpdateForOptional(db, Constants.WpDefaultDocumentKonzernGuid.Konzernrechnungslegungspflicht);
            UpdateForOptional(db, Constants.WpDefaultDocumentKonzernGuid.Konzernrichtlinie);
            UpdateForOptional(db, Constants.WpDefaultDocumentKonzernGuid.Konsolidierungskreis);
            UpdateForOptional(db, Constants.WpDefaultDocumentKonzernGuid.EigenschaftenTeilbereichspruefer);
            UpdateForOptional(db, Constants.WpDefaultDocumentKonzernGuid.Schuldenkonsolidierung);
        }
        /// <summary>
        /// The Guid goes into the WHERE clause in quotes, and a Guid that matches no rows leaves
        /// the table unchanged.
        /// </summary>
        private void UpdateForOptional(WpSoftDatabase db, Guid wpDefaultDocumentId)
        {
            db.Execute($"UPDATE WpDocument SET IsOptional = 0 WHERE WpDefaultDocumentId = '{wpDefaultDocumentId}'");
        }
    }
}
