/*
 * Migration that registers the default document "Auftragsbegleitende Qualitätssicherung" and then
 * a folder tied to it, each by running SQL text built by DefaultConfigHelpers through
 * ExecuteNativeCommand.
 */
using System;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Mindscape.LightSpeed.Migrations.Migration("20110913144341")]
    [System.ComponentModel.Description("Auftragsbegleitende Qualitätssicherung")]
    public class AddAuftragsbegleitendeQS : Mindscape.LightSpeed.Migrations.Migration
    {
        public AddAuftragsbegleitendeQS()
        {
        }

        public override void Up()
        {
            // The document GUID is passed again to the folder insert below, and that link is what
            // ties the folder to this document. The document insert therefore runs first.
            var qsBeurteilungsPlanDocumentGuid = new Guid("71f7dcbf-0e1f-498c-b31d-8242dc3e688a");
            var qsDocumentCursorsFolderGuid = new Guid("549205f1-0efe-47ae-a073-79f2cff1f043");
            // One constant serves as all three name arguments of the document and as the folder
            // name, so these names cannot drift apart.
            const string documentName = "Auftragsbegleitende Qualitätssicherung";

            // Document
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(qsBeurteilungsPlanDocumentGuid, documentName, 
                                                                                  documentName, documentName,
                                                                                  "" ,  1,
                                                                                  "F00-R01-a", "",  true, false,  true,
                                                                                  new Guid("7CC898F1-828C-405E-B88D-DD5579387344"), true, string.Empty, false));

            // Folder for document cursors            
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultFolder(qsDocumentCursorsFolderGuid, documentName, 1, 
                                                                                "", false, false, false, false, null, 
                                                                                qsBeurteilungsPlanDocumentGuid, string.Empty));
        }

        public override void Down()
        {
        }
    }
}
