/*
 * Moves the Forderungen entry 74FBCCEA up by 50, relative to its stored position, in both tables.
 * MoveForderung had already moved it down by 100, so the net change is -50. For example, 700
 * becomes 600 and then 650.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20131018221200")]
    [System.ComponentModel.Description("MoveForderungLuL")]
    public class MoveForderungLuL : Migration
    {
        public override void Up()
        {
            // Forderungen
            ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Position = Position + 50 WHERE Id = '74FBCCEA-B1F6-41DB-83E4-316F639D93F6'");
            // Applies the same +50 to every WpDocuments row linked by WpDefaultDocumentId.
            ExecuteNativeCommand("UPDATE WpDocuments SET Position = Position + 50 WHERE WpDefaultDocumentId = '74FBCCEA-B1F6-41DB-83E4-316F639D93F6'");
        }

        public override void Down()
        {
        }
    }
}
