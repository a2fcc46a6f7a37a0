/*
 * Renames one default document to Auftragsabwicklung, then updates the matching WpDocuments hints.
 * The second update is limited to rows whose Hint is still 'Interne Nachschau'.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120820161000")]
    [Description("Rename Interne Nachschau to Auftragsabwicklung")]
    public class RenameInterneNachschau : Migration
    {
        public override void Up()
        {
            var sql = "UPDATE WpDefaultDocuments SET Name = 'Auftragsabwicklung', ShortName = 'Auftragsabwicklung', Hint = 'Auftragsabwicklung' WHERE Id = 'ECD13308-0048-4619-940A-62ED2E5C7833'";

            ExecuteNativeCommand(sql);

            // The extra condition on Hint leaves alone any document whose hint was changed away
            // from the previous default text.
            sql = "UPDATE WpDocuments SET Hint = 'Auftragsabwicklung' WHERE WpDefaultDocumentId = 'ECD13308-0048-4619-940A-62ED2E5C7833' AND Hint = 'Interne Nachschau'";

            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
            
        }
    }
}
