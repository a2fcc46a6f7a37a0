/*
 * Deletes every wpsettings row named WPFilestreamConnectionString; when no such row exists, the
 * statement removes nothing.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20191206153400")]
    public class RemoveWrongSettings : Migration
    {
        public RemoveWrongSettings() : base()
        {
        }

        public override void Up()
        {
            // The filter is on the name alone, so matching rows go whatever value they hold.
            var sqlCommand = @"DELETE FROM wpsettings WHERE wpsettings.SettingsName = 'WPFilestreamConnectionString'";
            ExecuteNativeCommand(sqlCommand);
        }

        public override void Down()
        {
        }
    }
}
