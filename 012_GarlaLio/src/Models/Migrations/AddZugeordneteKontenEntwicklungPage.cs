/*
 * Inserts a default-document row for the ZahlenmodulListeZugeordneterKontenEntwicklung page, with
 * WpDefaultDocumentGuid.Zahlenmodul as its related default document, using SQL built by
 * DefaultConfigHelpers.GetSQLInsertDefaultDocument and run through db.Execute; it then resolves
 * the new page's document id from its guid.
 */
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
    [Migration(20210408800200)]
    public class AddZugeordneteKontenEntwicklungPage : Migration
    {
        public AddZugeordneteKontenEntwicklungPage() { }

        public override void Migrate(Models.WpSoftDatabase db)
        {
            #region 1. Seite Zugeordneten Konten zum Zahlenmodu anlegen
            // Arguments are positional; by the order used in UpdateTeilbereichPages, 36764 fills
            // the order slot, the three false values the page-selection and navigation-button
            // slots, and the final true the critical slot.
            int AnalyseErstellenPageHGB = db.Execute(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKontenEntwicklung,
                "134959",
                "134959",
                "134959",
                string.Empty,
                36764,
                "135076",
                "135163",
                false,
                false,
                false,
                WpDefaultDocumentGuid.Zahlenmodul,
                true,
                string.Empty,
                true));
            #endregion

            WpSoftDatabase dbBack = db;
            Guid pageGuid = WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKontenEntwicklung;
            // The lookup comes after the insert so the new row already exists, and it receives the
            // guid text itself rather than a select statement.
            int pageId = ToolsWpDocumentsSql.GetWpDocumentId(dbBack, pageGuid.ToString());
        }
    }
}
