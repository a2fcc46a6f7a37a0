/*
 * Adds a LockedBy string column of size 250 to Jahresabschluss, with false passed for nullability,
 * and drops it on Down. No try is used, so a failure throws out of the migration.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager.Migrations
{
    [Migration("20091210144334")]
    [Description("Add LockedBy To Jahresabschluss")]
    public class AddLockedByToJahresabschluss: Migration
    {
        public override void Up()
        {
            AddColumn("Jahresabschluss", null, "LockedBy", ModelDataType.String, false, 250);
        }

        public override void Down()
        {
            DropColumn("Jahresabschluss", null, "LockedBy");
        }
    }
}
