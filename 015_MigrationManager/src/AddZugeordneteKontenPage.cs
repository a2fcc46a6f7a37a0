using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20130201143837")]
    [Description("AddZugeordneteKontenPage")]
    public class AddZugeordneteKontenPage : Migration
    {
        public override void Up()
        {            
            string guid = "56C1A811-E4A6-4410-BE3F-C13527EF21D4";
            // The name serves as all three text values, with an empty fourth text, position 100
            // and a page type under GarlaLio.Documents.AccountingImport.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), "Liste zugeordneter Konten", "Liste zugeordneter Konten", "Liste zugeordneter Konten", "",
                100, "GarlaLio.Documents.AccountingImport", "ZugeordneteKontenPage", false, false, true));
            // Builds the documents from the default document just inserted, so it has to follow
            // that insert.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(guid));
        }
        public override void Down()
        {
        }        
    }
}
