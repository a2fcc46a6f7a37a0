/*
 * Links EmptyDefaultFolderQualitaetsSicherungsMassnahmen1 under QualitaetsSicherungsMassnahmen
 * through up_createDefaultFolder with p_makeEditable 1, whereas the other folder links in these
 * migrations pass 0 or omit it. No order or title is sent.
 */
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20260429092300)]
    public class UpdateKonzernFolders4 : Migration
    {
        public UpdateKonzernFolders4() { }

        public override void Migrate(WpSoftDatabase db)
        {
            db.ExecuteProcedure("up_createDefaultFolder", new
            {
                p_parentDefaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.QualitaetsSicherungsMassnahmen,
                p_defaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.EmptyDefaultFolderQualitaetsSicherungsMassnahmen1,
                p_makeEditable = 1
            });
        }
    }
}
