/*
 * Sets the Name, ShortName and Hint of one default document to 'Teilnahme an der
 * Aufsichtsratssitzung', then updates the Hint of the WpDocuments rows built from it.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120906112500")]
    [Description("Rename Teilnahme an der Aufsichtsratssitzung")]
    public class RenameTeilnahmeAufsichtsrat : Migration
    {
        public override void Up()
        {
            var sql = "UPDATE WpDefaultDocuments SET Name = 'Teilnahme an der Aufsichtsratssitzung', ShortName = 'Teilnahme an der Aufsichtsratssitzung', Hint = 'Teilnahme an der Aufsichtsratssitzung' WHERE Id = 'BD562B00-C8F0-44F7-A86B-0E1807A954EC'";

            ExecuteNativeCommand(sql);

            // Matching on the exact previous Hint string limits the change to rows still carrying
            // the old default text; a row with a hand-edited hint, or a different spelling, keeps
            // its value.
            sql = "UPDATE WpDocuments SET Hint = 'Teilnahme an der Aufsichtsratssitzung' WHERE WpDefaultDocumentId = 'BD562B00-C8F0-44F7-A86B-0E1807A954EC' AND Hint = 'Teilnahme an der Aufsichtssratsitzung'";

            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
            
        }
    }
}
