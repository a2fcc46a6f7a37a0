/*
 * Runs one lookup, through ToolsWpDocumentsSql.GetWpDocumentId, for the first WpDocumentId whose
 * WpDefaultDocumentId equals the PruefungshandlungenBedeutsameTeileinheiten guid from
 * WpDefaultDocumentKonzernGuid.
 */
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System.Linq;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210621150500)]
    public class UpdatePruefungshandlungenBedeutsameTeileinheiten : Migration
    {
        public UpdatePruefungshandlungenBedeutsameTeileinheiten() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            // top 1 limits the result to a single id even when several documents match.
            int PruefungshandlungenBedeutsameTeileinheiten = ToolsWpDocumentsSql.GetWpDocumentId(db, $@"select top 1 WpDocumentId from WpDocument where WpDefaultDocumentId = '{WpDefaultDocumentKonzernGuid.PruefungshandlungenBedeutsameTeileinheiten}'");
        }
    }
}
