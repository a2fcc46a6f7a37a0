/*
 * Deletes every WpDocuments row whose WpDefaultDocumentId is null. Down is empty, so the deleted
 * rows cannot be restored.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120710124700")]
    [Description("Remove any WpDocuments that were created as as a result of a bug in AccountingImport version 7.0.4")]
    public class RemoveOrphanWpDocuments : Migration
    {
        public override void Up()
        {
            //Clean up orphaned files
            ExecuteNativeCommand("DELETE FROM WpDocuments WHERE WpDefaultDocumentId is null");
        }

        public override void Down()
        {
        }
    }
}
