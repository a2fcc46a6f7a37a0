/*
 * Runs one lookup, through ToolsWpDocumentsSql.GetWpDocumentId, for the first WpDocumentId whose
 * WpDefaultDocumentId equals the TeilbereichsWesentlichkeiten guid from
 * WpDefaultDocumentKonzernGuid.
 */
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System.Linq;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210621130100)]
    public class UpdateTeilbereichswesentlichkeiten : Migration
    {
        public UpdateTeilbereichswesentlichkeiten() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            int TeilbereichsWesentlichkeitenPage = ToolsWpDocumentsSql.GetWpDocumentId(db, $@"select top 1 WpDocumentId from WpDocument where WpDefaultDocumentId = '{WpDefaultDocumentKonzernGuid.TeilbereichsWesentlichkeiten}'");
        }
    }
}
