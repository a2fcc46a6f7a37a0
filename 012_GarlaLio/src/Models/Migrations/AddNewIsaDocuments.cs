/*
 * Adds four documents through AddNewDocument, each with its caption, an UpdatedAt string and an
 * ItemId four above the previous (34668, 34672, 34676, 34680). Each call inserts the Documents row
 * first, then copies any Folders rows sharing the document's GUID under Auftragsplanung.
 */
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200422150100)]
    public class AddNewIsaDocuments : Migration {
        public AddNewIsaDocuments() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {
            AddNewDocument(db, WpDefaultDocumentGuid.BeachtungWichtigerZiele, "Beachtung wichtiger ISA-Ziele", 34668, "20200422");
            AddNewDocument(db, WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer, "Nutzung der Tätigkeit ISA des Berufsangehörigen als Externen (Abschlussprüfer)", 34672, "20200422");
            AddNewDocument(db, WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement, "Nutzung der Tätigkeit ISA des Berufsangehörigen als Mitglied des Managements durch den Prüfer", 34676, "20200422");
            AddNewDocument(db, WpDefaultDocumentGuid.NutzungTaetigkeitDienstleister, "Nutzung der Tätigkeit ISA eines Dienstleisters durch den Prüfer", 34680, "20200422");
        }

        /// <summary>
        /// The caption fills CaptionText, Code and VariableName alike. CreatedAt is a fixed literal
        /// whatever updatedAt holds, and the row starts with Mandatory 0, HideInfo 0 and
        /// CreatingSchleifenHideInfo 1. Strings are quoted by hand, so no argument may contain a
        /// single quote.
        /// </summary>
        private void AddNewDocument(WpSoftDatabase db, Guid guid, string caption, int itemId, string updatedAt) {
            var res0 = db.Database.ExecuteSqlCommand(
                $@" INSERT INTO Documents (Guid, CaptionText, Code, VariableName, RootFolderGuid, ParentFolderGuid, ItemId, CreatedAt, UpdatedAt, Mandatory, IsTemplate, RepetitionHideInfo, DependOnFolderGuid, HideInfo, DependOnDocumentVariableName, CreatingSchleifenHideInfo)
                    VALUES ('{guid}', '{caption}', '{caption}', '{caption}', '', NULL, {itemId}, '20200325', '{updatedAt}', 0, 0, 0, '{WpDefaultDocumentGuid.MenuIII}', 0, '', 1)");

            // Runs after the Documents insert. With no column list, the selected values must
            // follow the Folders column order, and a GUID with no folder row inserts nothing.
            var res1 = db.Database.ExecuteSqlCommand(
                $"INSERT INTO Folders SELECT Guid, [Description], Comments, VariableName, IsHidden, '{WpDefaultFolderGuid.Auftragsplanung}' AS RootFolderGuid, '{WpDefaultFolderGuid.Auftragsplanung}' AS ParentGuid, '{guid.ToString()}' AS DocumentToOpenGuid FROM Folders WHERE Folders.[Guid] = '{guid.ToString()}'");
        }
    }
}
