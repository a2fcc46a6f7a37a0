/*
 * Adds a string column ContextId of size 50 to WpAttachment, then builds a nonclustered index over
 * that column through the shared SQL helper.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190201142852")]
    public class AddContextIdToAttachments : Migration
    {
        public AddContextIdToAttachments()
            : base()
        {
        }

        public override void Up()
        {
            AddColumn("WpAttachment", null, "ContextId", ModelDataType.String, false, 50);

            // The index statement has to follow AddColumn, since it names the ContextId column
            // that the line above creates.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLCreateNonClusteredIndex("idx_wpattachment_contextid", "WpAttachment", "ContextId"));
        }

        public override void Down()
        {
        }
    }
}
