/*
 * Sets the version of the ZahlenmodulGrundsatzfragen default document to 3 by running the SQL that
 * GetSQLSetVersionOfByWpDefaultDocument builds. Down is empty, so migrating down does not reset
 * the version.
 */
using System.ComponentModel;
using GarlaLio.Interface.Constants;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20150317162100")]
    [Description("new documentversion")]
    public class UpdateGrundsatzfragenToVersion3 : Migration
    {
        public UpdateGrundsatzfragenToVersion3()
        {
        }

        public override void Up()
        {
            ExecuteNativeCommand(
DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(
WpDefaultDocumentGuid.ZahlenmodulGrundsatzfragen, 3));
        }

        public override void Down()
        {
        }
    }
}
