/*
 * Adds three Excel report pages: Bilanz - Aktiva, Bilanz - Passiva and Bilanz - GuV. All three use
 * the GarlaLio.Accounting.Reports.Excel namespace and the numbers 100, 200 and 300. Each entry is
 * one GetSQLInsertDefaultDocument statement followed by one statement keyed by the same Guid
 * string.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130403160615")]
    [Description("Add Excel reports")]
    public class AddExcelReportsPages : Migration
    {
        public override void Up()
        {
            string docId = "48320D1F-B25A-4839-A68D-73FAA59531F5";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docId), "Bilanz - Aktiva", "Bilanz - Aktiva", "Bilanz - Aktiva", "", 100, "GarlaLio.Accounting.Reports.Excel", "ErlaeuterungsteilBilanzAktivaPage"));
            // Unlike AddBilanzDocuments, the follow-up statement here comes from
            // GetObsoleteSQLInsertDocumentByDefaultDocument.
            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(docId));

            docId = "F9916128-9967-4490-AC95-BCACACB0C7FA";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docId), "Bilanz - Passiva", "Bilanz - Passiva", "Bilanz - Passiva", "", 200, "GarlaLio.Accounting.Reports.Excel", "ErlaeuterungsteilBilanzPassivaPage"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(docId));

            // The last entry reuses the same docId variable. Each page name follows the pattern
            // Erlaeuterungsteil plus the part of the report.
            docId = "E269F861-CD3A-46D4-8A8C-946E3CA7A672";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docId), "Bilanz - GuV", "Bilanz - GuV", "Bilanz - GuV", "", 300, "GarlaLio.Accounting.Reports.Excel", "ErlaeuterungsteilBilanzGuVPage"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetObsoleteSQLInsertDocumentByDefaultDocument(docId));
        }

        public override void Down()
        {
        }
    }
}
