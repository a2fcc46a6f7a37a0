/*
 * Sets ContextId on every WpAttachment row to the OrdnerInhalte id with no filter, so existing
 * ContextId values are overwritten. The column comes from AddContextIdToAttachments, which has a
 * smaller version key.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190312172700")]
    public class MoveAttachmentsByContextId : Migration
    {
        public MoveAttachmentsByContextId()
            : base()
        {
        }

        public override void Up()
        {
            var command = "UPDATE WpAttachment SET ContextId = " + string.Format("'{0}'", WpDefaultDocumentGuid.OrdnerInhalte);
            ExecuteNativeCommand(command);
        }

        public override void Down()
        {
        }
    }
}
