/*
 * Links four default folders to their default documents with an UPDATE per folder, and clears the
 * link on the SchAbschlaege folder. The folder-to-document pairs are kept in a dictionary, and one
 * formatted UPDATE runs for each pair.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using GarlaLio.Interface;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130205104900")]
    [Description("Update the WpDefaultFolders coresponding WpDefaultDocuments")]
    public class UpdateWpDefaultFolders2 : Migration
    {
        public override void Up()
        {
            // The document Guid fills {0} and the folder Id fills {1}, so the same template serves
            // every pair.
            string sql = "UPDATE WpDefaultFolders SET WpDefaultDocumentId='{0}' WHERE Id='{1}'";
            // The keys are folder Id strings and the values are document Guids. Adding the same
            // folder Id twice would make Dictionary.Add throw before any statement runs.
            var alreadyConverted = new Dictionary<string, Guid>();
            alreadyConverted.Add("FA97A115-268E-470D-BDAC-4B0D6315B65C", Constants.WpDefaultDocumentGuid.Rueckstellungen);
            alreadyConverted.Add("123D79ED-A76B-4648-B747-73EAB374F0A2", Constants.WpDefaultDocumentGuid.Verbindlichkeiten);
            alreadyConverted.Add("A9DE4F4A-8A24-47FF-A4CB-89B026071221", Constants.WpDefaultDocumentGuid.SonderpostenBilanz);
            alreadyConverted.Add("6C6FD953-3410-4DE4-9622-DDFDA18172B4", Constants.WpDefaultDocumentGuid.GuV);
            foreach (var folder in alreadyConverted)
            {
                // Guid formatting gives the hyphenated 36-character form. For example, the first
                // pair yields an UPDATE setting the Rueckstellungen Guid WHERE
                // Id='FA97A115-268E-470D-BDAC-4B0D6315B65C'.
                ExecuteNativeCommand(String.Format(sql, folder.Value, folder.Key));
            }

            // This folder is later removed by RemoveInvalidFolders, which deletes the same Guid.
            ExecuteNativeCommand(String.Format("UPDATE WpDefaultFolders SET WpDefaultDocumentId=NULL WHERE Id='{0}'", "91F3AC84-D8BC-4BDB-B82C-856F11E6B9B3")); // SchAbschlaege
        }

        public override void Down()
        {
        }
    }
}
