/*
 * Adds a boolean IsUsedAsTemplate column to the Jahresabschluss table on Up and drops it on Down,
 * using the overload with no nullability argument. Dropping the column discards the stored flags.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;

namespace MigrationManager.Migrations
{
    [Migration("20091221144623")] // Year, Month, Day, Hour, Min, Sec
    [Description("AddColumnIsUsedAsTemplate")]
    public class AddColumnIsUsedAsTemplate : Migration
    {
        public override void Up()
        {
            AddColumn("Jahresabschluss",
                   null,
                   "IsUsedAsTemplate",
            ModelDataType.Boolean);
        }

        public override void Down()
        {
            DropColumn("Jahresabschluss",
            null,
            "IsUsedAsTemplate");
        }
    }
}
