/*
 * Clears the inline data fields on rows flagged IsFilestreamAttachment = 1, setting file name and
 * content type to empty and data length to 0, while other rows keep their values.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20180704223000")]
    public class AddIsFilestreamAttachment : Migration
    {
        public AddIsFilestreamAttachment() : base()
        {
        }

        public override void Up()
        {
            ExecuteNativeCommand("UPDATE WpAttachment SET WpAttachmentData_Filename = '', WpAttachmentData_ContentType = '', WpAttachmentData_DataLength = 0 WHERE IsFilestreamAttachment = 1");
        }

        public override void Down()
        {
        }
    }
}
