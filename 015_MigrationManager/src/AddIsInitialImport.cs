/*
 * Adds a nullable Boolean IsInitialImport column to Jahresabschluss. Being nullable, it can be
 * added to a table that already has rows without supplying a default.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20120724071951")]
    [Description("Add IsInitialImport column to JAP")]
    public class AddIsInitialImport : Migration
    {
        public override void Up()
        {
            AddColumn("Jahresabschluss", null, "IsInitialImport", ModelDataType.Boolean, true);
        }

        public override void Down()
        {
        }
    }
}
