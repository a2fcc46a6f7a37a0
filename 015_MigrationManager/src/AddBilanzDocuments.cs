/*
 * Adds two report entries, Bilanz and GuV, with two SQL statements each. The first statement comes
 * from GetSQLInsertDefaultDocument and uses a fixed Guid, the name given three times, an empty
 * string, a number, a type namespace and a page name. The second comes from
 * GetSQLInsertDocumentByDefaultDocument and is keyed by the same Guid string.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130719132500")]
    [Description("AddBilanzDocuments")]
    public class AddBilanzDocuments : Migration
    {
        public override void Up()
        {
            string docId = "C0526CD2-CADE-48C1-B3FC-3E93C3E32DA3";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docId), "Bilanz", "Bilanz", "Bilanz", "", 100, "GarlaLio.Accounting.Reports.Excel.Jahresabschluss", "BilanzPage"));
            // Takes the same docId string as the insert above and runs only after it has been
            // executed.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docId));

            // docId is reused for the second entry, so each pair of statements reads the value
            // assigned just before it.
            docId = "AE52B579-D661-4561-A5A7-D1CFDFDD2F74";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(new Guid(docId), "GuV", "GuV", "GuV", "", 300, "GarlaLio.Accounting.Reports.Excel.Jahresabschluss", "GuVPage"));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docId));
        }

        public override void Down()
        {
        }
    }
}
