/*
 * Renames two menu nodes. It sets Name, ShortName and Hint on the default documents 58638D1F...
 * and BC099BDC..., then updates Hint on the documents created from them. Its migration version
 * sorts before MoveAbschlussMemo53, which moves entries into and out of these nodes.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120823162500")]
    [Description("Rename Menu items")]
    public class RenameMenuItems : Migration
    {
        public override void Up()
        {
            // The default document rows are matched by Id alone, so they are overwritten whatever
            // text they currently hold.
            var tmp = @"UPDATE WpDefaultDocuments SET Name = 'VII. auftragsbezogene QS', ShortName = 'VII. auftragsbezogene QS', Hint = 'VII. auftragsbezogene QS' WHERE Id = '58638D1F-3F22-4B27-8BC5-1325881089A0'";
            ExecuteNativeCommand(tmp);

            // Document hints are rewritten only where they still hold the old text, so any other
            // hint value is kept.
            tmp = @"UPDATE WpDocuments SET Hint = 'VII. auftragsbezogene QS' WHERE WpDefaultDocumentId = '58638D1F-3F22-4B27-8BC5-1325881089A0' AND Hint = 'VII. Erweiterung JAP'";
            ExecuteNativeCommand(tmp);

            tmp = @"UPDATE WpDefaultDocuments SET Name = 'VIII. interne Nachschau', ShortName = 'VIII. interne Nachschau', Hint = 'VIII. interne Nachschau' WHERE Id = 'BC099BDC-96F9-4A8B-8668-F28394CAFFD1'";
            ExecuteNativeCommand(tmp);

            tmp = @"UPDATE WpDocuments SET Hint = 'VIII. interne Nachschau' WHERE WpDefaultDocumentId = 'BC099BDC-96F9-4A8B-8668-F28394CAFFD1' AND Hint = 'VIII. Qualitätssicherung'";
            ExecuteNativeCommand(tmp);
        }

        public override void Down()
        {
        }
    }
}
