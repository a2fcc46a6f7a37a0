/*
 * Inserts the default document for the final list of assigned accounts and then its document
 * statement keyed by the same Guid.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20130218093837")]
    [Description("AddZugeordneteKontenEndgueltigPage")]
    public class AddZugeordneteKontenEndgueltigPage : Migration
    {
        public override void Up()
        {            
            string guid = "4A251BED-2AB0-4970-883F-3B26C5CE0DA5";
            // The name fills all three text values, with an empty fourth text. Position 200
            // follows the 100 used by AddZugeordneteKontenPage, which has the same
            // AccountingImport namespace.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), "endgültige Liste zugeordneter Konten", "endgültige Liste zugeordneter Konten", "endgültige Liste zugeordneter Konten", "",
                200, "GarlaLio.Documents.AccountingImport", "ZugeordneteKontenEndgueltigPage", false, false, true));
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));
        }
        public override void Down()
        {
        }        
    }
}
