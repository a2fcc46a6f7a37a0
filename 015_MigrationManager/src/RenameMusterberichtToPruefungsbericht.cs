/*
 * Renames a default document and its documents from "Musterbericht" to "Prüfungsbericht -
 * Hauptteil", using SQL built from the Id, the new name and the old name.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130320134345")]
    [Description("Rename 'Musterbericht' to 'Prüfungsbericht - Hauptteil'")]
    public class RenameMusterberichtToPruefungsbericht : Migration
    {
        public override void Up()
        {
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLRenameDefaultDocumentAndDocument("4DD28273-205D-4208-82C9-99AC577A348B", "Prüfungsbericht - Hauptteil", "Musterbericht"));            
        }
        public override void Down()
        {
        }
    }
}
