/*
 * Runs up_createDefaultFolder twice for the same NutzungTaetigkeitInterneRevision folder, first
 * under KonzernRoot and then under KommunikationMandant, both times with p_makeEditable 0, and
 * ignores the return values.
 */
using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20260418152400)]
	public class UpdateKonzernFolders2 : Migration
    {
        public UpdateKonzernFolders2() { }

        public override void Migrate(WpSoftDatabase db)
        {
			// No order or title is passed, so the row gets whatever the procedure does when they
			// are absent.
			db.ExecuteProcedure("up_createDefaultFolder", new
			{
				p_parentDefaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.KonzernRoot,
				p_defaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.NutzungTaetigkeitInterneRevision,
				p_makeEditable = 0
			});

			// The same folder GUID is linked a second time under the client-communication folder,
			// so it appears in both places.
			db.ExecuteProcedure("up_createDefaultFolder", new
			{
				p_parentDefaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.KommunikationMandant,
				p_defaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.NutzungTaetigkeitInterneRevision,
				p_makeEditable = 0
			});
		}
    }
}
