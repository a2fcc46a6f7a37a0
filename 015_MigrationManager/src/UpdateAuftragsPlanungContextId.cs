/*
 * Rewrites two Auftragsplanung ContextId values in WpFormalfelder from the longer View-style names
 * to shorter ones. Rows with any other ContextId are left untouched, and a second run matches
 * nothing. Down is empty.
 */
using System.ComponentModel;
using System.Linq;
using Mindscape.LightSpeed.Migrations;

namespace MigrationManager
{
    [Migration("20121005134700")]
    [Description("Update context Id for Auftragsplanung to match the class names from WpSoft6")]
    public class UpdateAuftragsPlanungContextId : Migration
    {
        public override void Up()
        {
            ExecuteNativeCommand("UPDATE WpFormalfelder SET ContextId = 'WpSoft.Documents.AuftragsplanungTab1' WHERE ContextId = 'WpSoft.Documents.AuftragsPlanung.View.AuftragsPlanungTab1'");
            ExecuteNativeCommand("UPDATE WpFormalfelder SET ContextId = 'WpSoft.Documents.AuftragsplanungTab2' WHERE ContextId = 'WpSoft.Documents.AuftragsPlanung.View.AuftragsPlanungTab2'");
        }

        public override void Down()
        {
        }
    }
}
