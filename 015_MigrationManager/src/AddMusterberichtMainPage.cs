/*
 * Registers the Musterbericht default document through two helper-built SQL commands that run in
 * order. Both are keyed on WpDefaultDocumentGuid.Musterbericht: the first inserts the
 * WpDefaultDocuments entry and the second generates its statement from that same Guid.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20120914093800")]
    [Description("Add MusterberichtMainPage")]
    public class AddMusterberichtMainPage : Migration
    {
        public override void Up()
        {
            // One string fills all three name arguments, and position 100 and version 0 go into
            // the insert alongside the Musterbericht page class.
            string name = "Musterbericht";
            int position = 100;
            int version = 0;
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.Musterbericht, name, name, name, null, position, "WpSoft.Documents.Musterbericht", "MusterberichtMainPage", false, false, true, null, false, string.Empty, false, version));

            // This helper takes the Guid as a string, so the same constant as above is passed
            // through ToString.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.Musterbericht.ToString()));
        }

        public override void Down()
        {
        }
    }
}
