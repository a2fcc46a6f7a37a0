/*
 * Moves one default document to position 1600, together with the WpDocuments rows linked to it.
 * AddBilanzWpDefaultDocuments inserted it with possition 1266.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130611135100")]
    [System.ComponentModel.Description("AdjustPositionsBilanz")]
    public class AdjustPositionsBilanz : Migration
    {
        public override void Up()
        {
            string sqlCmd = "UPDATE WpDefaultDocuments SET Position = 1600 WHERE Id = 'AD56DEB9-D875-463b-8F38-36074488186D'";
            ExecuteNativeCommand(sqlCmd);
            // Applies the same absolute value to the linked rows, so the positions in both tables
            // match after the update.
            sqlCmd = "UPDATE WpDocuments SET Position = 1600 WHERE WpDefaultDocumentId = 'AD56DEB9-D875-463b-8F38-36074488186D'";
            ExecuteNativeCommand(sqlCmd);
        }

        public override void Down()
        {
        }
    }
}
