/*
 * Adds a boolean NeedsPermission column to WpDefaultDocuments on Up and drops it on Down. There is
 * no try, so a failing call throws out of the migration.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager.Migrations
{
    [Migration("20091214110847")]
    [Description("AddNeedsPermissionColumn")]
    public class AddNeedsPermissionColumn: Migration
    {
        public override void Up()
        {
            AddColumn("WpDefaultDocuments", null, "NeedsPermission", ModelDataType.Boolean);
        }

        public override void Down()
        {
            DropColumn("WpDefaultDocuments", null, "NeedsPermission");
        }
    }
}
