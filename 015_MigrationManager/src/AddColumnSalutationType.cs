/*
 * Adds a nullable Int32 SalutationType column to Jahresabschluss. Being nullable, it can join a
 * populated table, and existing rows hold NULL until they are set.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120724062803")]
    [Description("Add column 'SalutationType' to the table 'Jahresabschluss'")]
    public class AddColumnSalutationType : Migration
    {
        public override void Up()
        {
            AddColumn("Jahresabschluss", null, "SalutationType", ModelDataType.Int32, true);
        }

        public override void Down()
        {
        }
    }
}
