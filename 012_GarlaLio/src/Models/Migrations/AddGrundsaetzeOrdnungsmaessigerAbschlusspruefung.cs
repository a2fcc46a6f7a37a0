/*
 * Creates the folder for the GrundsaetzeOrdnungsmaessigerAbschlusspruefung guid under MenuI, then
 * runs NewGuidIdSql for that guid.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20221107130500)]
    public class AddGrundsaetzeOrdnungsmaessigerAbschlusspruefung : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            // Unlike the Erläuterungsteil page migrations, this call passes fifteen arguments with
            // no trailing DocumentType. It uses the guid's identifier-style name for all three
            // title strings.
            int folderRows = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.CreateFolderSql(WpDefaultDocumentGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung, "GrundsaetzeOrdnungsmaessigerAbschlusspruefung", "GrundsaetzeOrdnungsmaessigerAbschlusspruefung", "GrundsaetzeOrdnungsmaessigerAbschlusspruefung", string.Empty, GarlaLio.Models.Folder.Konzern_folder, "2", "Neue Seite", true, false, false, WpDefaultDocumentGuid.MenuI, true, string.Empty, false));

            Guid documentGuid = WpDefaultDocumentGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung;
            // This must be the same guid as the first CreateFolderSql argument.
            int guidRows = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.NewGuidIdSql(documentGuid.ToString()));
        }
    }
}
