/*
 * Adds two default documents under the Forderungen parent, at positions 430 and 460 with position
 * level 1. Each entry pairs the default-document insert with GetSQLInsertDocumentByDefaultDocument
 * for the same Id, and the default row is written first. Down makes no change.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120907172000")]
    [Description("Add Missing Assets 2")]
    public class AddMissingAssets2 : Migration
    {
        public override void Up()
        {
            // Aktiva

            #region Forderungen

            var name = "Einzahlungsverpflichtungen persönlich haftender Gesellschafter";
            var position = 430;
            var positionLevel = 1;
            var docToAddId = "441EA07C-7109-4828-9AD1-F5FA2B5F8BF4";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Forderungen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            // positionLevel is not reassigned here, so the second entry also uses level 1 from the
            // first entry.
            name = "Einzahlungsverpflichtungen Kommanditisten";
            position = 460;
            docToAddId = "F266E334-79CA-4AA9-8FF8-14BDDF276BF8";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Forderungen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));

            #endregion
        }

        public override void Down()
        {
            
        }
    }
}
