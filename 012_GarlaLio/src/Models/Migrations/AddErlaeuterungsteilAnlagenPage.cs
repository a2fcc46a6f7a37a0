/*
 * Adds the Anlagen page under ZahlenmodulErläuterungsteil and then runs NewGuidIdSql for the same
 * guid, in the same two steps as the Abkürzungsverzeichnis migration.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20220422113900)]
    public class AddErlaeuterungsteilAnlagenPage : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            // Apart from the guid and the title, the only argument that differs from the
            // Abkürzungsverzeichnis call is "8" in place of "5".
            int currentParentFolderId = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.CreateFolderSql(
                WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAnlagen,
                "Anlagen",
                "Anlagen",
                "Anlagen",
                string.Empty,
                GarlaLio.Models.Folder.Konzern_folder,
                "8",
                "Neue Seite",
                true,
                false,
                false,
                WpDefaultDocumentGuid.ZahlenmodulErläuterungsteil,
                true,
                string.Empty,
                false,
                GarlaLio.Models.Document.DocumentType.Konzern_Explorer));

            // Reuses the guid given to CreateFolderSql above, so both statements carry the same
            // identifier.
            Guid documentGuid = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAnlagen;
            int guidRows = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.NewGuidIdSql(documentGuid.ToString()));
        }
    }
}
