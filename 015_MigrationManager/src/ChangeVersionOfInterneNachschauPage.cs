/*
 * Sets the version of the InterneNachschau default document to 1. Its migration version sorts
 * right after AddVersionToWpDefaultDocument, so the Version column already exists when it runs.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120726162600")]
    [Description("Change Version of InterneNachschauPage")]
    public class ChangeVersionOfInterneNachschauPage : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLSetVersionOfByWpDefaultDocument(GarlaLio.Interface.Constants.WpDefaultDocumentGuid.InterneNachschau, 1));
        }

        public override void Down()
        {
        }
    }
}
