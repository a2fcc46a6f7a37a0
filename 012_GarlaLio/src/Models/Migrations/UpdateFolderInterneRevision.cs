/*
 * Moves the default document with base class guid NutzungTaetigkeitInterneRevision into the folder
 * of the same name that AddKmuFolders inserts. All other default documents keep their folder.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20240112181500)]
    public class UpdateFolderInterneRevision : Migration
    {
        public UpdateFolderInterneRevision() : base()
        {

        }
        public override void Migrate(WpSoftDatabase db)
        {
            _ = db.Execute($"UPDATE {nameof(WpDefaultDocument)} SET {nameof(WpDefaultDocument.WpDefaultFolderGuid)} = '{WpDefaultFolderGuid.NutzungTaetigkeitInterneRevision}' WHERE {nameof(WpDefaultDocument.WpBaseClassGuid)} = '{WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision}'");
        }
    }
}
