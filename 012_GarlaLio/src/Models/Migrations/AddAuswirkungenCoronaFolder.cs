/*
 * Rearranges the document tree with raw SQL. Three documents with fixed GUIDs move under the
 * AllgemeinerTeil or Auftragsplanung folder. A new folder that opens the AuswirkungenCorona
 * document is inserted under AllgemeinerTeil, and folders with fixed GUIDs move under
 * AllgemeinerTeil. Each move sets ParentFolderGuid and RootFolderGuid to the same folder GUID. The
 * row counts returned are kept in locals but never read.
 */
using System;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations {
    [Migration(20200904115800)]
    public class AddAuswirkungenCoronaFolder : Migration {
        public AddAuswirkungenCoronaFolder() : base() {

        }

        public override void Migrate(WpSoftDatabase db) {
            // A WHERE clause on a GUID that matches no row updates nothing and raises no error, so
            // a database without these documents still migrates.
            var res0 = db.Database.ExecuteSqlCommand($"UPDATE Documents SET ParentFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}', RootFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}' WHERE Documents.Guid='DC1FDD0C-4821-4E62-A8B0-1D4AA2917985'");
            var res1 = db.Database.ExecuteSqlCommand($"UPDATE Documents SET ParentFolderGuid = '{WpDefaultFolderGuid.Auftragsplanung}', RootFolderGuid = '{WpDefaultFolderGuid.Auftragsplanung}' WHERE Documents.Guid='D0E8ECEE-1E77-4E9C-A5DE-9D70DF2BA099'");
            var res2 = db.Database.ExecuteSqlCommand($"UPDATE Documents SET ParentFolderGuid = '{WpDefaultFolderGuid.Auftragsplanung}', RootFolderGuid = '{WpDefaultFolderGuid.Auftragsplanung}' WHERE Documents.Guid='AA0E2EBC-C79D-4131-A900-85DD306785D9'");
            // The "0" passed as the date argument is stored by AddNewFolder in the VariableName
            // column.
            AddNewFolder(db, WpDefaultFolderGuid.AuswirkungenCorona, 34736, "0", WpDefaultDocumentGuid.AuswirkungenCorona, "Auswirkungen des Cornavirus auf WP-Soft");

            var res3 = db.Database.ExecuteSqlCommand($"UPDATE Folders SET ParentFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}', RootFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}' WHERE Folders.[Guid]='1A57DB8C-80E4-4D2A-BC1A-6D0D8463AD18'");
            var res4 = db.Database.ExecuteSqlCommand($"UPDATE Folders SET ParentFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}', RootFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}' WHERE Folders.[Guid]='1A57DB8C-80E4-4D2A-BC1A-6D0D8463AD18'");
            var res5 = db.Database.ExecuteSqlCommand($"UPDATE Folders SET ParentFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}', RootFolderGuid = '{WpDefaultFolderGuid.AllgemeinerTeil}' WHERE Folders.[Guid]='BAA5C754-5B14-484E-9F5F-573133A261D3'");
        }

        /// <summary>
        /// Inserts one Folders row whose parent and root are both AllgemeinerTeil and whose
        /// IsHidden and three Can* flags are 0. The date goes into VariableName, the caption into
        /// Description, and Caption stays empty. Values are pasted between single quotes, so a
        /// caption with an apostrophe would end the literal early.
        /// </summary>
        private void AddNewFolder(WpSoftDatabase db, Guid guid, int itemId, string date, Guid documentGuid, string caption) {
            var res0 = db.Database.ExecuteSqlCommand($@"INSERT INTO Folders (Guid, Caption, ItemId, VariableName, IsHidden, CanBeDeleted, CanBeEdited, CanBeRestore, RootFolderGuid, ParentFolderGuid, DocumentToOpenGuid, [Description])
                VALUES ('{guid}', '', {itemId}, '{date}', 0, 0, 0, 0, '{WpDefaultFolderGuid.AllgemeinerTeil}', '{WpDefaultFolderGuid.AllgemeinerTeil}', '{documentGuid}', '{caption}')");
        }
    }
}
