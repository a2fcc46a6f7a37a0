/*
 * Adds the Deckblatt page under ZahlenmodulErläuterungsteil with CreateFolderSql, then runs
 * NewGuidIdSql with the same guid string.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20220407155700)]
    public class AddErlaeuterungsteilBilanzDeckblattPage : Migration
	{
        public override void Migrate(WpSoftDatabase db)
        {
            // Uses the same argument layout as the Anlagen and Abkürzungsverzeichnis pages, with
            // "2" in the slot where those pass "8" and "5".
            int currentParentFolderId = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.CreateFolderSql(WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilDeckblatt, "Deckblatt", "Deckblatt", "Deckblatt", string.Empty, GarlaLio.Models.Folder.Konzern_folder, "2", "Neue Seite", true, false, false, WpDefaultDocumentGuid.ZahlenmodulErläuterungsteil, true, string.Empty, false, GarlaLio.Models.Document.DocumentType.Konzern_Explorer));

            Guid documentGuid = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilDeckblatt;
            // The row count this statement returns is discarded.
            db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.NewGuidIdSql(documentGuid.ToString()));
        }
    }
}
