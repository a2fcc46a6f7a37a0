/*
 * Registers one new default document page and then a second statement keyed by the same Guid. The
 * default document sits at position 525 with the outline label "HA 9.2" under a fixed parent
 * default document.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using System;

namespace MigrationManager
{
    [Migration("20131104102500")]
    [Description("Besonderheiten kapitalmarktorientierte Kapitalgesellschaften")]
    public class AddBesonderheitenKmoKapitalGesellschaftenPage : Migration
    {
        public override void Up()
        {            
            string parentGuid = "86B26604-D296-4AD6-A9EA-41ACEB608525";
            string name = "Besonderheiten kapitalmarktorientierte Kapitalgesellschaften";

            string guid = "2E3AA217-7E45-448E-92E2-C0DE8EC92344";
            // The name is passed three times, with "HA 9.2" and position 525 and the page type in
            // GarlaLio.Documents.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(guid), name, name, name, "HA 9.2", 525, 
                "GarlaLio.Documents", "BesonderheitenKmoKapitalGesellschaftenPage", true, false, false, new Guid(parentGuid), true, "", false));
            // Reuses the Guid string that the first statement received as a parsed Guid, so both
            // commands refer to the same default document. It runs second, after that row has been
            // written.
            this.ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(guid));
           
        }
        public override void Down()
        {
        }        
    }
}
