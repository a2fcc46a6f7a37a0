/*
 * Adds four columns to Referenzen with no schema name and false for the nullable flag.
 * AufHoldGestelltAm and AufHoldGestelltBis are DateTime columns, and AufHoldGestelltKommentar is a
 * 512-character String. AufHoldGestelltVonID is stored as a 255-character String, not a Guid.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    /// <summary>
    /// Fügt Spalten zum eifänden/Wiederfreigeben von Referenzen hinzu
    /// </summary>
    [Migration("20111104154519")]
    [Description("FreezingColumns")]
    public class FreezingColumns : Migration
    {
        public override void Up()
        {
            AddColumn("Referenzen",null, "AufHoldGestelltAm",  ModelDataType.DateTime,false);
            AddColumn("Referenzen",null, "AufHoldGestelltKommentar", ModelDataType.String,false, 512);
            AddColumn("Referenzen", null, "AufHoldGestelltBis", ModelDataType.DateTime, false);
            AddColumn("Referenzen",null, "AufHoldGestelltVonID", ModelDataType.String,false, 255);
        }

        public override void Down()
        {
        }
    }
}
