/*
 * Adds six default documents for the income statement. Einstellungen in Gewinnrücklagen goes under
 * GuV at position 2000, four entries go under EinstellungenGewinnruecklagen at positions 100 to
 * 400, and Vorabausschüttung goes under GuV at 2100. Each region runs GetSQLInsertDefaultDocument
 * for a fixed Id and then GetSQLInsertDocumentByDefaultDocument for the same Id. The regions share
 * the name, position and docToAddId locals. positionLevel is assigned once to 3 and used for all
 * six entries. Down does nothing.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120910115800")]
    [Description("Add Missing Income Statements 2")]
    public class AddMissingIncomeStatements2 : Migration
    {
        public override void Up()
        {
            #region Einstellungen in Gewinnrücklagen
            var name = "Einstellungen in Gewinnrücklagen";
            var position = 2000;
            // This is the only assignment of positionLevel in Up, so every later region inherits
            // level 3 unless it is reassigned.
            var positionLevel = 3;
            var docToAddId = "766533D2-F333-4A6D-8AD6-3FE1B7BFADB1";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region gesetzliche Rücklage
            name = "in die gesetzliche Rücklage";
            // The numbering restarts at 100 because this entry and the next three are children of
            // EinstellungenGewinnruecklagen, so their positions only have to be ordered against
            // each other.
            position = 100;
            docToAddId = "FE30B4E9-E43F-4B6A-8C45-081575BBA2FE";
            // The parent switches to EinstellungenGewinnruecklagen here; the other flag arguments
            // match the GuV entries.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EinstellungenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Rücklage für Anteile an einem herrschenden oder mehrheitlich beteiligten Unternehmen
            name = "in die Rücklage für Anteile an einem herrschenden oder mehrheitlich beteiligten Unternehmen";
            position = 200;
            docToAddId = "9578F2E0-54A1-4222-AD42-BDB2B5940199";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EinstellungenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region satzungsmäßige Rücklagen
            name = "in satzungsmäßige Rücklagen";
            position = 300;
            docToAddId = "D5C39E21-1181-4D2F-81EB-835F8FD1264C";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EinstellungenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region andere Gewinnrücklagen
            name = "in andere Gewinnrücklagen";
            position = 400;
            docToAddId = "69714A9F-FC96-45F2-98AF-847CCD4504FA";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.EinstellungenGewinnruecklagen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Vorabausschüttung
            name = "Vorabausschüttung";
            // The parent switches back to GuV, and 2100 follows the 2000 used by the first region,
            // so this entry sorts after Einstellungen in Gewinnrücklagen among the GuV children.
            position = 2100;
            docToAddId = "DA5E5AC1-721A-4E7E-B409-A14ACF6B2E80";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            // This is paired with the default insert just above through docToAddId, which was
            // reassigned for this region. Running it before that insert would use an Id with no
            // default row yet.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion
        }

        public override void Down()
        {
            
        }
    }
}
