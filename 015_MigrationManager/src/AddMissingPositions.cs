/*
 * Adds six default documents across three sections: one under Forderungen on the assets side at
 * level 1, one under Eigenkapital on the liabilities side at level 2, and three under GuV at level
 * 3. Unlike the sibling migrations, every region here reassigns positionLevel, so each section
 * sets its own level. Each region runs the default-document insert first and then
 * GetSQLInsertDocumentByDefaultDocument with the same Id. The GuV positions 2200, 2300 and 2400
 * follow the 2100 used in AddMissingIncomeStatements2. Down does nothing.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120914134700")]
    [Description("Add Missing Positions")]
    public class AddMissingPositions : Migration
    {
        public override void Up()
        {
            #region Aktiva

            #region Eingeforderte ausstehende Einlagen
            var name = "Eingeforderte ausstehende Einlagen";
            // The value 550 places this entry between positions already used under Forderungen in
            // AddMissingAssets2, 430 and 460, and any higher sibling; it is an ordering key only.
            var position = 550;
            var positionLevel = 1;
            var docToAddId = "A8540E1C-B402-49B7-9A3D-200316DC1B06";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Forderungen, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));

            #endregion

            #endregion

            #region Passiva

            #region Rücklagen
            name = "Rücklagen";
            // The value 350 sorts this entry before the Eigenkapital children at 400 and above
            // that AddMissingLiabilities created.
            position = 350;
            // The level must be reset here from the 1 used above; without this line Rücklagen
            // would be inserted at level 1.
            positionLevel = 2;
            docToAddId = "972A54C1-F802-40AF-B826-32161C8ECC49";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Eigenkapital, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));

            #endregion

            #endregion

            #region GuV

            #region Entnahmen aus der Rücklage
            name = "Entnahmen aus der Rücklage";
            position = 2200;
            // The level is set again to 3 for the GuV section, matching the level used by the
            // other GuV entries in the income-statement migrations.
            positionLevel = 3;
            docToAddId = "68A243FE-7E56-481C-8933-CCBE29EC29E2";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            // Same pairing as above: the default row for this docToAddId must exist before this
            // statement runs.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Einstellungen in die Rücklage
            name = "Einstellungen in die Rücklage";
            position = 2300;
            positionLevel = 3;
            docToAddId = "14D53143-1826-47B3-9F28-066635E87061";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Gutschrift auf Verrechnungskonten Gesellschafter
            name = "Gutschrift auf Verrechnungskonten Gesellschafter";
            position = 2400;
            // This repeats the level 3 already set for the previous region. It keeps the region
            // correct even if the regions are reordered.
            positionLevel = 3;
            docToAddId = "16B60899-9D95-4EA0-9E7A-B273199CEAB4";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.GuV, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #endregion
        }

        public override void Down()
        {
            
        }
    }
}
