/*
 * Runs the version-setting helper with 0 for the Abschluss memo and IDW publication default
 * documents, one command each.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Utilities;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Migration("20160222172500")]
    public class UpdateIDWAndMemoToVersion : Migration
    {
        public override void Up()
        {            
            // UpdateVersionForMissingDocuments, which has a lower version number, passed 1 for
            // AbschlussMemo; this call passes 0 instead.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.AbschlussMemo, 0));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(WpDefaultDocumentGuid.IDWVeroeffentlichung, 0));            
        }

        public override void Down()
        {}
    }
}
