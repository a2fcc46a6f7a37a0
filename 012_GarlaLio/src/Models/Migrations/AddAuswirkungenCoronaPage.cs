/*
 * Adds the AuswirkungenCorona document with raw SQL: a Documents row with empty root, NULL parent
 * and a dependency on the MenuIII document. It then copies any Folders rows whose Guid equals that
 * document's GUID, re-rooted under Auftragsplanung and set to open the document.
 */
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200415184100)]
    public class AddAuswirkungenCoronaPage : Migration {
        public AddAuswirkungenCoronaPage() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {
            var res0 = db.Database.ExecuteSqlCommand(
                $@" INSERT INTO Documents (Guid, CaptionText, Code, VariableName, RootFolderGuid, ParentFolderGuid, ItemId, CreatedAt, UpdatedAt, Mandatory, IsTemplate, RepetitionHideInfo, DependOnFolderGuid, HideInfo, DependOnDocumentVariableName, CreatingSchleifenHideInfo)
                    VALUES ('{WpDefaultDocumentGuid.AuswirkungenCorona}', 'Auswirkungen des Cornavirus auf WP-Soft', 'Auswirkungen des Cornavirus auf WP-Soft', 'Auswirkungen des Cornavirus auf WP-Soft', '', NULL, 34644, '20200325', '20200325', 0, 0, 0, '{WpDefaultDocumentGuid.MenuIII}', 1, '', 0)");

            // The INSERT names no target columns, so the eight selected values must follow the
            // Folders column order. If no folder has this GUID, nothing is inserted.
            var res1 = db.Database.ExecuteSqlCommand(
                $"INSERT INTO Folders SELECT Guid, [Description], Comments, VariableName, IsHidden, '{WpDefaultFolderGuid.Auftragsplanung}' AS RootFolderGuid, '{WpDefaultFolderGuid.Auftragsplanung}' AS ParentGuid, '{WpDefaultDocumentGuid.AuswirkungenCorona}' AS DocumentToOpenGuid FROM Folders WHERE Folders.[Guid] = '{WpDefaultDocumentGuid.AuswirkungenCorona}'");
        }
    }
}
