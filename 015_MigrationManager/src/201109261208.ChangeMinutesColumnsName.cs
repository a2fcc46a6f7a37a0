/*
 * Adds one Double column, SummeZeitGenutzt, to the WPBuchung table through LightSpeed's AddColumn,
 * passing no schema name and false for the nullable flag.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{

    /// <summary>
    /// fügt Spalte für Summe der genutzten Stunden hinzu.
    /// </summary>
    [Migration("20110926120825")]
    [Description("AddSumUsedHoursToWpDocument")]
    public class AddSumUsedHoursToWpDocument : Migration
    {
        public override void Up()
        {
            AddColumn("WPBuchung", null, "SummeZeitGenutzt", ModelDataType.Double, false);
        }

        public override void Down()
        {
        }
    }
}
