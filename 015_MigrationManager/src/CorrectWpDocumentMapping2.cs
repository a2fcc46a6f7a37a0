/*
 * Reruns the position-to-document mapping as one raw SQL command. The command is
 * Resources.UpdateWpDefaultPositionSql, with the UserDefined default-document guid filled in as
 * placeholder {0}.
 */
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20160223114300")]
    [Description("Correct mapping for all positions again")]
    public class CorrectWpDocumentMapping2 : Migration
    {
        public CorrectWpDocumentMapping2()
        {
        }

        public override void Up()
        {

            // Section 1 Update all documents of the sql mapping
            string updateDefaultDocuments = string.Format(Resources.UpdateWpDefaultPositionSql,
                Constants.WpDefaultDocumentGuid.UserDefined);
            ExecuteNativeCommand(updateDefaultDocuments);
        }

        public override void Down()
        {
        }
    }
}
