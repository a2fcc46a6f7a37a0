/*
 * Writes '0' into the MaxAllowedFileSize setting. The value is stored and compared as a string,
 * and the filter leaves rows that already hold '0' and all other settings as they are.
 */
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20190927164100")]
    public class PreventOverflowException : Migration
    {
        public PreventOverflowException() : base()
        {
        }

        public override void Up()
        {
            // Resets any non-zero max file size value to '0'.
            ExecuteNativeCommand(@"UPDATE wpsettings SET wpsettings.wpsettingsvalue = '0' WHERE wpsettings.SettingsName = 'MaxAllowedFileSize'
AND wpsettings.WpSettingsValue <> '0';");
        }

        public override void Down()
        {
        }
    }
}
