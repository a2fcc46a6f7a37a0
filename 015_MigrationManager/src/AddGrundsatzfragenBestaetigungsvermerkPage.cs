/*
 * Inserts one default document under the Zahlenmodul default document, then creates the documents
 * that follow from it, using two statements from the shared SQL helper.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20180911124300")]
    [Description("Add Grundsatzfragen - Bestätigungsvermerk")]
    public class AddGrundsatzfragenBestaetigungsvermerkPage : Migration
    {
        public AddGrundsatzfragenBestaetigungsvermerkPage() : base()
        {
        }

        public override void Up()
        {
            // Position 35 and the numbering strings "V.3." and "H." are passed as given, and the
            // same Bestaetigungsvermerk text fills all three title-like arguments.
            var insertCommand = DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.ZahlenmodulGrundsatzfragenBestaetigungsvermerk, Texts.Bestaetigungsvermerk, Texts.Bestaetigungsvermerk, Texts.Bestaetigungsvermerk, string.Empty, 35, "V.3.", "H.", false, false, false, WpDefaultDocumentGuid.Zahlenmodul, false, string.Empty, false);
            ExecuteNativeCommand(insertCommand);
            // Keyed by the id of the row inserted above, so it has to run after that insert.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.ZahlenmodulGrundsatzfragenBestaetigungsvermerk.ToString()));
        }

        public override void Down()
        {
        }
    }
}
