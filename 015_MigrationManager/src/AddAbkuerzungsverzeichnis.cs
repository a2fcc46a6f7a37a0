/*
 * Inserts one predefined document as two raw SQL commands built by DefaultConfigHelpers. The first
 * is a default-document row whose three title arguments all use the Abkuerzungsverzeichnis title.
 * The second creates the document entry for that same id.
 */
using System;
using Mindscape.LightSpeed.Migrations;
using System.ComponentModel;
using GarlaLio.Interface;

namespace MigrationManager
{
    [Migration("20160422115500")]
    [Description("AddAbkuerzungsverzeichnis")]
    public class AddAbkuerzungsverzeichnis : Migration
    {
        public AddAbkuerzungsverzeichnis()
        {
        }

        public override void Up()
        {
            // The resource string is parsed here. If it is not a valid GUID, the Guid constructor
            // throws FormatException and Up stops before any command runs.
            Guid wpDocumentId = new Guid(Resources.WpDocumentGuidAbkuerzungsverzeichnis);

            ExecuteNativeCommand(
                DefaultConfigHelpers.GetSQLInsertDefaultDocument(
                    wpDocumentId
                    , Resources.TitleAbkuerzungsverzeichnis
                    , Resources.TitleAbkuerzungsverzeichnis
                    , Resources.TitleAbkuerzungsverzeichnis
                    , Resources.NoValue
                    , 1123151
                    , Resources.WeitereAnlagenNrNEU
                    , Resources.WeitereAnlagenNr1
                    , false
                    , false
                    , false
                    , Constants.WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen
                    , false
                    , string.Empty
                    , true
                )
            );

            // This call gets the raw resource string, not the parsed wpDocumentId. It is issued
            // after the default-document insert that uses the same id.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(Resources.WpDocumentGuidAbkuerzungsverzeichnis));
        }

        public override void Down()
        {
        }
    }
}
