/*
 * Migration that inserts one folder record: DbFolder.CreateNewWpFileVO builds it from the
 * Auftragsdatei preset document id, a localized title, a special string and a label, and
 * db.AddFolder stores it under the Jahresabschluss preset category.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20211008154800)]
    public class AddAuftragsdatei : Migration
    {
        public AddAuftragsdatei() : base()
        {

        }

        public override void Migrate(WpSoftDatabase db)
        {
            // The folder is archived and may be deleted, but it is locked against moving and
            // renaming.
            int folderIndex = db.AddFolder(DbFolder.CreateNewWpFileVO(WpPresetGuid.WpDocument.Auftragsdatei,
                                                    Strings.Bearbeitung_der_Auftragsdatei, SpecialStrings.AUFTRAGSDATEI, "Auftragsdatei",
                                                    isArchived: true, preventDelete: false, preventMove: true, preventRename: true, WpPresetCategoryId: WpPresetGuid.Jahresabschluss,
                                                    storageType: (int)PlaceholderStorageType.DO_NOT_USE));
        }
    }
}
