using GarlaLio.Interface;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    using Constants = GarlaLio.Interface.Constants;
    [Migration(20260506111600)]
    public class UpdateKonzernFolders5 : Migration
    {
        public UpdateKonzernFolders5() { }

        public override void Migrate(WpSoftDatabase db)
        {
            // Registers the closing-memo folder under the group root, with no order, title or
            // editability given, so those come from the procedure's defaults.
            db.ExecuteProcedure("up_createDefaultFolder", new
            {
                p_parentDefaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.KonzernRoot,
                p_defaultFolderGuid = Constants.WpDefaultFolderKonzernGuid.Hauptakte.AbschlussMemo
            });
        }
    }
}
