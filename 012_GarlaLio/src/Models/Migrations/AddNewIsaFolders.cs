/*
 * Moves the NutzungTaetigkeitSvAbschlusspruefer document under AllgemeinerTeil, then inserts four
 * folders under AllgemeinerTeil that each open the ISA document of the same name. Last it deletes
 * the VorabdurchfuehrungMindestpruefung folder and the Documents row whose Guid equals the
 * AllgemeinerTeil folder constant. The folder ItemIds run from 34704 to 34716 in steps of four.
 */
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200617115700)]
    public class AddNewIsaFolders : Migration {
        public AddNewIsaFolders() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {

           var res0 = db.Database.ExecuteSqlCommand($"UPDATE Documents SET ParentFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}', RootFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}' WHERE Documents.Guid='{WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer}'");
            // The date string passed here ends up in the VariableName column, not in a date
            // column.
            AddNewFolder(db, WpDefaultFolderGuid.BeachtungWichtigerZiele, 34704, "20200325", WpDefaultDocumentGuid.BeachtungWichtigerZiele, "Beachtung wichtiger ISA-Ziele");
            AddNewFolder(db, WpDefaultFolderGuid.NutzungTaetigkeitSvAbschlusspruefer, 34708, "20200325", WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer, "Nutzung der Tätigkeit ISA des Berufsangehörigen als Externen (Abschlussprüfer)");
            AddNewFolder(db, WpDefaultFolderGuid.NutzungTaetigkeitSvManagement, 34712, "20200325", WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement, "Nutzung der Tätigkeit ISA des Berufsangehörigen als Mitglied des Managements durch den Prüfer");
            AddNewFolder(db, WpDefaultFolderGuid.NutzungTaetigkeitDienstleister, 34716, "20200325", WpDefaultDocumentGuid.NutzungTaetigkeitDienstleister, "Nutzung der Tätigkeit ISA eines Dienstleisters durch den Prüfer");

            // The deletes run last. Each removes only rows with that exact GUID, and finding none
            // is no error.
            var res1 = db.Database.ExecuteSqlCommand($"DELETE FROM Folders WHERE Folders.[Guid]='{WpDefaultFolderGuid.VorabdurchfuehrungMindestpruefung}'");
            var res2 = db.Database.ExecuteSqlCommand($"DELETE FROM Documents WHERE Documents.[Guid]='{WpDefaultFolderGuid.AllgemeinerTeil}'");
        }

        /// <summary>
        /// Parent and root are AllgemeinerTeil, every flag is 0, Caption is empty and the caption
        /// text goes into Description. Values are quoted by hand, so none may contain an
        /// apostrophe.
        /// </summary>
        private void AddNewFolder(WpSoftDatabase db, Guid guid, int itemId, string date, Guid documentGuid, string caption) {
            var res0 = db.Database.ExecuteSqlCommand($@"INSERT INTO Folders (Guid, Caption, ItemId, VariableName, IsHidden, CanBeDeleted, CanBeEdited, CanBeRestore, RootFolderGuid, ParentFolderGuid, DocumentToOpenGuid, [Description])
                VALUES ('{guid}', '', {itemId}, '{date}', 0, 0, 0, 0, '{WpDefaultFolderGuid.AllgemeinerTeil}', '{WpDefaultFolderGuid.AllgemeinerTeil}', '{documentGuid}', '{caption}')");
        }
    }
}
