/*
 * Renames the default document with Id 0A805B50-… to Gewinn- und Verlustrechnung in Name,
 * ShortName and Hint, and then updates the Hint of the WpDocuments rows derived from it.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120914182500")]
    [Description("Rename GuV")]
    public class RenameGuV : Migration
    {
        public override void Up()
        {
            string sql =
                "UPDATE WpDefaultDocuments SET Name = 'Gewinn- und Verlustrechnung', ShortName = 'Gewinn- und Verlustrechnung', Hint = 'Gewinn- und Verlustrechnung' WHERE Id = '0A805B50-A7C6-4DEC-81C6-04EDBBDE421A'";

            ExecuteNativeCommand(sql);

            // Only rows whose Hint still holds the exact previous text are changed, so any Hint
            // edited on a single document is kept; the Name and ShortName of WpDocuments are not
            // touched.
            sql =
                "UPDATE WpDocuments SET Hint = 'Gewinn- und Verlustrechnung' WHERE WpDefaultDocumentId = '0A805B50-A7C6-4DEC-81C6-04EDBBDE421A' AND Hint = 'Gewinn- und Verlustrechung'";

            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
            
        }
    }
}
