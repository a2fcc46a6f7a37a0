/*
 * Reapplies the tblPages update from AddAuswirkungenCoronaPage. It sets LgPageCombinedGuid to
 * WpDefaultFolderGuid.Auftragsplanung on every page whose StrPageFileName equals the page title.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System.ComponentModel;

namespace MigrationManager
{
    [Description("Auswirkungen der Corona-Pandemie auf die Rechnungslegung")]
    [Migration("20200415184100")]
    public class UpdateAuswirkungenCoronaPage : Migration
    {
        public UpdateAuswirkungenCoronaPage()
        {

        }

        public override void Up()
        {
            // Rows that already hold this Guid are set to the same value again.
            ExecuteNativeCommand(string.Format("UPDATE [tblPages] SET LgPageCombinedGuid = '{0}' WHERE StrPageFileName = 'Auswirkungen der Corona-Pandemie auf die Rechnungslegung'", WpDefaultFolderGuid.Auftragsplanung));
        }

        public override void Down()
        {

        }
    }
}
