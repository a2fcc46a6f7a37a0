/*
 * Looks up, for the BeziehungenNahestendePersonen guid in WpDefaultDocumentGuid and the one in
 * WpDefaultDocumentKonzernGuid, the id of the first WpDocument linked to it, with a single-row
 * select for each.
 */
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System.Linq;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210615100400)]
    public class AddKonzernNahestehendePersonenPruefungPage : Migration
    {
        public AddKonzernNahestehendePersonenPruefungPage() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            int BeziehungenNahestendePersonen = ToolsWpDocumentsSql.GetWpDocumentId(db, $@"select top 1 WpDocumentId from WpDocument where WpDefaultDocumentId = '{WpDefaultDocumentGuid.BeziehungenNahestendePersonen}'");
            // Same query as above, but keyed by the WpDefaultDocumentKonzernGuid value, so the two
            // variants of the page are resolved separately.
            int BeziehungenNahestendePersonenKonzern = ToolsWpDocumentsSql.GetWpDocumentId(db, $@"select top 1 WpDocumentId from WpDocument where WpDefaultDocumentId = '{WpDefaultDocumentKonzernGuid.BeziehungenNahestendePersonen}'");
        }
    }
}
