/*
 * Adds a string column TempFilename to the Attachments table on Up, using the overload without
 * nullability or size arguments. Down drops the column, and its stored values with it.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager.Migrations
{
    [Migration("20100104084622")] // Year, Month, Day, Hour, Min, Sec
    [Description("AddColTempFilename")]
    public class AddColTempFilename: Migration
    {
        public override void Up()
        {
            AddColumn("Attachments",
                   null,
                   "TempFilename",
            ModelDataType.String);
        }

        public override void Down()
        {
            DropColumn("Attachments",
            null,
            "TempFilename");
        }
    }
}
