/*
 * Runs one lookup, through ToolsWpDocumentsSql.GetWpDocumentId, for the first WpDocumentId whose
 * WpDefaultDocumentId equals the PruefungshandlungenNichtBedeutsameTeileinheiten guid from
 * WpDefaultDocumentKonzernGuid.
 */
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System.Linq;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210617104000)]
    public class UpdatePruefungshandlungenNichtBedeutsameTeileinheiten : Migration
    {
        public UpdatePruefungshandlungenNichtBedeutsameTeileinheiten() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            // top 1 keeps the result to one id when more than one document matches.
            int PruefungshandlungenNichtBedeutsameTeileinheiten = ToolsWpDocumentsSql.GetWpDocumentId(db, $@"select top 1 WpDocumentId from WpDocument where WpDefaultDocumentId = '{WpDefaultDocumentKonzernGuid.PruefungshandlungenNichtBedeutsameTeileinheiten}'");
        }
    }
}
