/*
 * Adds a string column ContextId2 of size 50 to the WpAttachment table when the migration runs up;
 * no other table or row is touched.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190801172000")]
    public class AddContextId2ToAttachments : Migration
    {
        public AddContextId2ToAttachments()
            : base()
        {
        }

        public override void Up()
        {
            AddColumn("WpAttachment", null, "ContextId2", ModelDataType.String, false, 50);
        }

        public override void Down()
        {
        }
    }
}
