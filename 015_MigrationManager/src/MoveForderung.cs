/*
 * Shifts stored positions relative to their current values. Two Forderungen entries move down by
 * 100 and the Wechsel entry moves up by 200, in both WpDefaultDocuments and the linked WpDocuments
 * rows.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130619134700")]
    [System.ComponentModel.Description("MoveForderung")]
    public class MoveForderung : Migration
    {
        public override void Up()
        {
            // Forderungen
            ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Position = Position - 100 WHERE Id = '74FBCCEA-B1F6-41DB-83E4-316F639D93F6' OR Id = 'A727F8E2-E6CC-446B-A43A-C92A3D6866DB'");
            // Matching the linked rows by WpDefaultDocumentId keeps them the same offset from
            // their default documents. For example, a row stored at 700 becomes 600.
            ExecuteNativeCommand("UPDATE WpDocuments SET Position = Position - 100 WHERE WpDefaultDocumentId = '74FBCCEA-B1F6-41DB-83E4-316F639D93F6' OR WpDefaultDocumentId = 'A727F8E2-E6CC-446B-A43A-C92A3D6866DB'");

            // Wechsel
            ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Position = Position + 200 WHERE Id = 'F7B9E9B2-D9A5-4855-BC69-526455D74BF8'");
            // Relative to the stored value: a row at 300 becomes 500.
            ExecuteNativeCommand("UPDATE WpDocuments SET Position = Position + 200 WHERE WpDefaultDocumentId = 'F7B9E9B2-D9A5-4855-BC69-526455D74BF8'");
        }

        public override void Down()
        {
        }
    }
}
