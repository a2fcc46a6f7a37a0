/*
 * Rewrites IntOrder to 4, 5 and 6 for three rows of tblDCDefaultFolders, each found by a
 * WpDefaultFolderGuid constant.
 */
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20200227175000")]
    public class RenumberChildDefaultFolders : Migration
    {
        public RenumberChildDefaultFolders()
        {
        }

        public override void Up()
        {
            // Each Guid is concatenated between single quotes into the WHERE clause. A Guid that
            // matches no row updates nothing and raises no error.
            ExecuteNativeCommand("UPDATE [tblDCDefaultFolders] SET IntOrder = 4 WHERE ID = '" + WpDefaultFolderGuid.NebenkostenInIntelliDok + "'");
            ExecuteNativeCommand("UPDATE [tblDCDefaultFolders] SET IntOrder = 5 WHERE ID = '" + WpDefaultFolderGuid.BezugInReNewDesk + "'");
            ExecuteNativeCommand("UPDATE [tblDCDefaultFolders] SET IntOrder = 6 WHERE ID = '" + WpDefaultFolderGuid.CheckFormulare + "'");
        }

        public override void Down()
        {

        }
    }
}
