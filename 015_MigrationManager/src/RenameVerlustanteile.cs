/*
 * Renames loss-share rows in WpDocuments and then deletes CalculatedValues rows with ValueType 13
 * or 14.
 */
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20130830101100")]
    [System.ComponentModel.Description("RenameVerlustanteile")]
    public class RenameVerlustanteile : Migration
    {
        public override void Up()
        {
            // REPLACE swaps only the substring, so "Einzahlungsverpflichtungen der Kommanditisten"
            // becomes "Nicht durch Vermögenseinlagen gedeckter Verlustanteil der Kommanditisten".
            // Only rows with Mapping 1 and a matching Hint change.
            ExecuteNativeCommand("UPDATE WpDocuments SET Name = REPLACE(Name, 'Einzahlungsverpflichtungen', 'Nicht durch Vermögenseinlagen gedeckter Verlustanteil') WHERE Mapping = 1 AND Hint LIKE '%gedeckter Verlustanteil%'");
            ExecuteNativeCommand("DELETE FROM CalculatedValues WHERE ValueType = 13");
            ExecuteNativeCommand("DELETE FROM CalculatedValues WHERE ValueType = 14");
        }

        public override void Down()
        {
        }
    }
}
