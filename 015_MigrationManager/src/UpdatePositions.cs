/*
 * Reworks the liabilities section. It deletes the three Eigenkapital entries that
 * AddMissingLiabilities added, together with their documents. It then adds two new Eigenkapital
 * entries at positions 140 and 170 through the usual default-insert and per-document-insert pair.
 * Finally it moves three existing entries to new positions. Each move updates the default row
 * unconditionally, but changes WpDocuments rows only where they still have the old position. Down
 * executes nothing, so the deleted rows are not restored on rollback.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120914135300")]
    [Description("Update Positions")]
    public class UpdatePositions : Migration
    {
        public override void Up()
        {
            #region Passiva
            // Vorhandene Dokumente löschen
            ExecuteNativeCommand("DELETE FROM WpDocuments WHERE WpDefaultDocumentId = 'B5BA2341-E79C-46C3-B712-8F7D309B9B86'");
            // The WpDocuments rows for this Id are deleted first, so no document row is left
            // pointing at a default document that no longer exists.
            ExecuteNativeCommand("DELETE FROM WpDefaultDocuments WHERE Id = 'B5BA2341-E79C-46C3-B712-8F7D309B9B86'");

            ExecuteNativeCommand("DELETE FROM WpDocuments WHERE WpDefaultDocumentId = 'E0988540-74D0-455E-8AFC-462F714D97C9'");
            ExecuteNativeCommand("DELETE FROM WpDefaultDocuments WHERE Id = 'E0988540-74D0-455E-8AFC-462F714D97C9'");

            ExecuteNativeCommand("DELETE FROM WpDocuments WHERE WpDefaultDocumentId = '1E30D1D4-4650-48E6-B3CA-C45E27FB9EDE'");
            ExecuteNativeCommand("DELETE FROM WpDefaultDocuments WHERE Id = '1E30D1D4-4650-48E6-B3CA-C45E27FB9EDE'");

            #region abzgl. Nennbeträge eigener Anteile
            // The positions 140 and 170 fall before the Rücklagen entry at 350 added in
            // AddMissingPositions, so both new entries sort first among the Eigenkapital children.
            var name = "abzgl. Nennbeträge eigener Anteile";
            var position = 140;
            // positionLevel is set to 2 here and repeated in the next region, matching the level
            // AddMissingLiabilities used for Eigenkapital children.
            var positionLevel = 2;
            var docToAddId = "4DF2AE13-E692-4B9B-9EFD-9C8CFA9EBDC5";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Eigenkapital, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region abzgl. nicht eingeforderte ausstehende Einlagen
            name = "abzgl. nicht eingeforderte ausstehende Einlagen";
            position = 170;
            positionLevel = 2;
            docToAddId = "8CB9FCE5-0241-40D5-9D83-5B889599D108";
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    new Guid(docToAddId), name,
                    name,
                    name, null, position, null, null,
                    false, true, true, WpDefaultDocumentGuid.Eigenkapital, false, String.Empty, false, positionLevel));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(docToAddId));
            #endregion

            #region Sonstige Rückstellungen
            // The default row always receives the new position, which takes effect for anything
            // created from it later.
            ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Position = 250 WHERE Id = '52004328-6895-4F0A-ABA9-243BC4E26801'");
            // Only rows still at the old value 500 are moved, so a document whose position was
            // changed elsewhere keeps it. For example, a row at 500 becomes 250, while a row at
            // 510 stays at 510.
            ExecuteNativeCommand("UPDATE WpDocuments SET Position = 250 WHERE WpDefaultDocumentId = '52004328-6895-4F0A-ABA9-243BC4E26801' AND Position = 500");
            #endregion

            #region Wechselverbindlichkeiten
            ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Position = 150 WHERE Id = 'F7B9E9B2-D9A5-4855-BC69-526455D74BF8'");
            // This uses the same rule with old value 400 and new value 150, so a document is moved
            // only if its position was never changed from 400.
            ExecuteNativeCommand("UPDATE WpDocuments SET Position = 150 WHERE WpDefaultDocumentId = 'F7B9E9B2-D9A5-4855-BC69-526455D74BF8' AND Position = 400");
            #endregion

            #region Verrechnungskonten
            ExecuteNativeCommand("UPDATE WpDefaultDocuments SET Position = 550 WHERE Id = '1CD11B89-FFCE-457F-82F9-D699AC12B0FD'");
            // This uses the same rule with old value 800 and new value 550; this row must run
            // after the default-row update above it only for consistency, since the two statements
            // touch different tables.
            ExecuteNativeCommand("UPDATE WpDocuments SET Position = 550 WHERE WpDefaultDocumentId = '1CD11B89-FFCE-457F-82F9-D699AC12B0FD' AND Position = 800");
            #endregion
            #endregion
        }

        public override void Down()
        {
            
        }
    }
}
