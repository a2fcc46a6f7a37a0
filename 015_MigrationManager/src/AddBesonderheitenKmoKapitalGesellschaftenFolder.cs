/*
 * Inserts one default folder when the migration is applied:
 * DefaultConfigHelpers.GetSQLInsertDefaultFolder builds the SQL from a fixed folder Guid, the
 * display name, further fixed values and two more fixed Guids, and LightSpeed's
 * ExecuteNativeCommand runs it against the database.
 */
using System;
using System.ComponentModel;

using GarlaLio.Interface;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20131204160500")]
    [Description("AddBesonderheitenKmoKapitalGesellschaftenFolder")]
    public class AddBesonderheitenKmoKapitalGesellschaftenFolder : Migration
    {
        public override void Up()
        {
            // The trailing empty string is the last argument, and every other argument is a
            // literal.
            string sql = DefaultConfigHelpers.GetSQLInsertDefaultFolder(new Guid("09A77A26-C3F9-4D52-BFFE-8181B271EC72"), "Besonderheiten kapitalmarktorientierte Kapitalgesellschaften", 200, "W.2", false, false, true, false, new Guid("64BCF5DE-CAFE-4CC7-8E20-F1BCC58260C6"), new Guid("2E3AA217-7E45-448E-92E2-C0DE8EC92344"), "");
            ExecuteNativeCommand(sql);
        }

        public override void Down()
        {
        }
    }
}
