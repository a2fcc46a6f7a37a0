/*
 * Adds the Corona accounting page through three native commands. The first inserts a
 * default-document row keyed by WpDefaultDocumentGuid.AuswirkungenCorona. The second inserts a
 * document built from that same Guid, so it runs after the default document exists. The third sets
 * LgPageCombinedGuid on the matching tblPages row.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System.ComponentModel;

namespace MigrationManager
{
    [Description("Auswirkungen der Corona-Pandemie auf die Rechnungslegung")]
    [Migration("20200407121300")]
    public class AddAuswirkungenCoronaPage : Migration
    {
        public AddAuswirkungenCoronaPage()
        {

        }

        public override void Up()
        {
            // Arguments are positional; the same title text is passed four times, and
            // WpDefaultDocumentGuid.MenuIII is given between the boolean flags.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AuswirkungenCorona,
                "Auswirkungen der Corona-Pandemie auf die Rechnungslegung",
                "Auswirkungen der Corona-Pandemie auf die Rechnungslegung",
                "Auswirkungen der Corona-Pandemie auf die Rechnungslegung",
                string.Empty,
                424,
                "Vorlagen",
                "Auswirkungen der Corona-Pandemie auf die Rechnungslegung",
                false,
                true,
                false,
                WpDefaultDocumentGuid.MenuIII,
                false,
                string.Empty,
                false));
            
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.AuswirkungenCorona.ToString()));

            // The row is matched by StrPageFileName rather than by Guid, so every tblPages row
            // with exactly this name is updated. UpdateAuswirkungenCoronaPage repeats this same
            // statement.
            ExecuteNativeCommand(string.Format("UPDATE [tblPages] SET LgPageCombinedGuid = '{0}' WHERE StrPageFileName = 'Auswirkungen der Corona-Pandemie auf die Rechnungslegung'", WpDefaultFolderGuid.Auftragsplanung));
        }

        public override void Down()
        {

        }
    }
}
