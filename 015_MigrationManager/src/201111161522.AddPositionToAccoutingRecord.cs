/*
 * Adds an Int32 Position column to WPBuchung in Up, with no schema name and false for the nullable
 * flag. Down drops it using the same table, schema and column names.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{

    /// <summary>
    /// Fügt Spalte für Position zu den Abrechnungsdaten(Position als Int).
    /// </summary>
    [Migration("20111116151643")]
    [Description("AddPositionToAccoutingRecord")]
    public class AddPositionToAccoutingRecord : Migration
    {
        public override void Up()
        {
            AddColumn("WPBuchung",null, "Position", ModelDataType.Int32,false);
        }

        public override void Down()
        {
            DropColumn("WPBuchung",null, "Position", false);
        }
    }
}
