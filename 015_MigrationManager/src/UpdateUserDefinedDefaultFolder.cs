/*
 * Updates the UserDefined default folder with one GetSQLUpdateFolder statement. According to the
 * Description, this sets HasConfigurableFolderName to false.
 */
using System.ComponentModel;

using GarlaLio.Interface;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130207095900")]
    [Description("Update the UserDefined WpDefaultFolders. Set HasConfigurableFolderName = false")]
    public class UpdateUserDefinedDefaultFolder : Migration
    {
        public override void Up()
        {
            // Passes the folder Guid, an empty string, 9900, another empty string, four flags,
            // null, the UserDefined document Guid and the text "UserDefined".
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLUpdateFolder(Constants.WpDefaultFolderGuid.UserDefined, "", 9900, "", false, false, true, false, null, Constants.WpDefaultDocumentGuid.UserDefined, "UserDefined"));
        }

        public override void Down()
        {
        }
    }
}
