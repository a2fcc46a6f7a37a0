/*
 * Adds two Excel report pages, Vermögenslage and Ertragslage, in the VermoegensErtragslage
 * namespace with the numbers 100 and 200. Each is a default-document insert followed by a
 * GetSQLInsertDocumentByDefaultDocument statement for the same Guid string.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130920131500")]
    [Description("Add Vermögenslage and Ertragslage Excel Reports")]
    public class AddVermoegenErtragslageDocuments : Migration
    {
        public override void Up()
        {
            string docId = "1741CEA3-DCB6-404B-AB2A-2AE4AA885241";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docId), "Vermögenslage", "Vermögenslage", "Vermögenslage", "", 100, "GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage", "VermoegenslagePage"));
            // Same follow-up helper as AddBilanzDocuments, not the obsolete variant.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docId));

            docId = "7B334552-F4C0-413E-A02D-1BDFA9D792F7";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docId), "Ertragslage", "Ertragslage", "Ertragslage", "", 200, "GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage", "ErtragslagePage"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docId));
        }

        public override void Down()
        {
        }
    }
}
