/*
 * Renames the menu entries and document titles of the two Davon Vermerke tree documents through
 * format strings from Resources. Each document gets one menu command and one title command.
 */
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20160324115000")]
    [Description("unify Davon Vermerk to davon Vermerk")]
    public class AdjustDavonVermerkeNames : Migration
    {
        public AdjustDavonVermerkeNames()
        {
        }

        public override void Up()
        {
            ExecuteNativeCommand(string.Format(Resources.ChangeMenuName, "Davon Vermerke innerhalb", Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeInnerhalb));
            // ChangeDocumentTitle receives a third value, the longer name ending in Bilanz, which
            // ChangeMenuName does not take. The version number orders this migration after
            // MoveDavonVermerkeToRegularDocuments, which set that longer name on this document.
            ExecuteNativeCommand(string.Format(Resources.ChangeDocumentTitle, "Davon Vermerke innerhalb", Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeInnerhalb, "Davon Vermerke innerhalb Bilanz"));

            ExecuteNativeCommand(string.Format(Resources.ChangeMenuName, "Davon Vermerke außerhalb", Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeAusserhalb));
            ExecuteNativeCommand(string.Format(Resources.ChangeDocumentTitle, "Davon Vermerke außerhalb", Constants.WpDefaultDocumentDavonGuid.Tree.DavonVermerkeAusserhalb, "Davon Vermerke außerhalb GuV"));
            
        }

        public override void Down()
        {
        }
    }
}
