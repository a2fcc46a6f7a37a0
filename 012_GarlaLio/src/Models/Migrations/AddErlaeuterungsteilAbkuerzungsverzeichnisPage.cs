/*
 * Adds the Abkürzungsverzeichnis page under the ZahlenmodulErläuterungsteil parent by running the
 * folder SQL from CreateFolderSql. It then runs the SQL from NewGuidIdSql for the same guid.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;
using System;

namespace GarlaLio.Models.Migrations
{
	[MigrationAttribute(20220421122600)]
    public class AddErlaeuterungsteilAbkuerzungsverzeichnisPage : Migration
    {
        public override void Migrate(WpSoftDatabase db)
        {
            // The same title string fills three name arguments. The result of Execute is kept in a
            // local that is never read again.
            int currentParentFolderId = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.CreateFolderSql(
                WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis,
                "Abkürzungsverzeichnis",
                "Abkürzungsverzeichnis",
                "Abkürzungsverzeichnis",
                string.Empty,
                GarlaLio.Models.Folder.Konzern_folder,
                "5",
                "Neue Seite",
                true,
                false,
                false,
                WpDefaultDocumentGuid.ZahlenmodulErläuterungsteil,
                true,
                string.Empty,
                false,
                GarlaLio.Models.Document.DocumentType.Konzern_Explorer));

            // This guid equals the first CreateFolderSql argument, so both statements target the
            // same page identifier.
            Guid documentGuid = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis;
            int guidRows = db.Execute(GarlaLio.Models.Appkit.DTOpus.TableDefinition.NewGuidIdSql(documentGuid.ToString()));
        }
    }
}
