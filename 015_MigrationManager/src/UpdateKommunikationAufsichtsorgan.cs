/*
 * Moves the documents of one default document into the AllgemeinerTeil folder, inserts a
 * KommunikationAufsichtsorgan default folder beneath that folder, and reassigns template tools.
 * The default document the new folder links to is inserted by AddKommunikationAufsichtsorganPage,
 * which has a smaller version key.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20180625130900")]
    [Description("Update Kommunikation mit dem Aufsichtsorgan")]
    public class UpdateKommunikationAufsichtsorgan : Migration
    {
        public UpdateKommunikationAufsichtsorgan() : base()
        {
        }

        public override void Up()
        {
            var moveDocumentToNewFolder = string.Format("UPDATE WpDocument SET ParentFolderPersistenceId ='{0}' WHERE DefaultDocumentPersistenceId = 'f19d99cc-209d-4019-8d3f-76efd23cd61c'", WpDefaultFolderGuid.AllgemeinerTeil);
            ExecuteNativeCommand(moveDocumentToNewFolder);

            // Inserted with an empty title, position 4 and numbering "III.3.", and with the
            // AllgemeinerTeil folder as parent.
            var insertCommand = DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderGuid.KommunikationAufsichtsorgan, string.Empty, 4, "III.3.", false, false, false, false, WpDefaultFolderGuid.AllgemeinerTeil, WpDefaultDocumentGuid.KommunikationAufsichtsorgan, Texts.KommunikationMitDemAufsichtsorgan);
            ExecuteNativeCommand(insertCommand);

            // Matches on the whole Text value, so a row whose text differs by even one character
            // keeps its folder.
            var moveTemplateToolsToNewFolder = string.Format("UPDATE TemplateTool SET ParentFolderPersistenceId ='{0}' WHERE [Text] = 'INSERT DOCUMENT: III.3 ||| Kommunikation mit dem Aufsichtsorgan'", WpDefaultFolderGuid.AllgemeinerTeil);
            ExecuteNativeCommand(moveTemplateToolsToNewFolder);

            var updateReferencedPersistenceIdInTemplateTools = string.Format("UPDATE TemplateTool SET ReferencedPersistenceId = '{0}' WHERE ReferencedPersistenceId = 'F19D99CC-209D-4019-8D3F-76EFD23CD61C'", WpDefaultFolderGuid.AllgemeinerTeil);
            // References to the given GUID are replaced with the AllgemeinerTeil folder id.
            ExecuteNativeCommand(updateReferencedPersistenceIdInTemplateTools);

        }

        public override void Down()
        {
        }
    }
}
