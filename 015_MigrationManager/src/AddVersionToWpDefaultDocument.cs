/*
 * Adds a non-nullable Int32 Version column to WpDefaultDocuments. Its migration version sorts just
 * before ChangeVersionOfInterneNachschauPage, which therefore runs after the column exists.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120726162500")]
    [Description("AddVersionToWpDefaultDocument")]
    public class AddVersionToWpDefaultDocument : Migration
    {
        public override void Up()
        {
            AddColumn("WpDefaultDocuments", null, "Version", ModelDataType.Int32, false);
        }

        public override void Down()
        {
        }
    }
}
