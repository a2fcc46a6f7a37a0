/*
 * Copies Name into PreHeader for the single default document 938FB74B. That is the Aktivseite
 * Fehlbetrag entry, which was inserted with String.Empty in the pre-header slot.
 */
using System.ComponentModel;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20130613151200")]
    [Description("UpdatePreHeaderFehlbetrag")]
    public class UpdatePreHeaderFehlbetrag : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand("UPDATE WpDefaultDocuments SET PreHeader = Name WHERE Id = '938FB74B-6FB6-4A50-BB43-7725F2910249'");
        }

        public override void Down()
        {
        }
    }
}
