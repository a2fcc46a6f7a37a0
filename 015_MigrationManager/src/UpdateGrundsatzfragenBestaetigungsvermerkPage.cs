/*
 * Inserts a default folder under the Zahlenmodul default folder, linked to the
 * Bestaetigungsvermerk default document, then moves documents and template tools into the
 * Zahlenmodul folder and repoints template tool references. The two TemplateTool updates match
 * different ReferencedPersistenceId values, so neither changes rows the other selects.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using System.ComponentModel;

namespace MigrationManager
{
    [Migration("20181211165000")]
    [Description("Update Grundsatzfragen - Bestätigungsvermerk")]
    public class UpdateGrundsatzfragenBestaetigungsvermerkPage : Migration
    {
        public UpdateGrundsatzfragenBestaetigungsvermerkPage() : base()
        {
        }

        public override void Up()
        {
            // The linked default document is the one AddGrundsatzfragenBestaetigungsvermerkPage
            // inserts; that migration runs first because its version key is smaller.
            var insertCommand = DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderGuid.GrundsatzfragenBestaetigungsvermerk, Texts.Bestaetigungsvermerk, 36, "H.", false, false, false, false, WpDefaultFolderGuid.Zahlenmodul, WpDefaultDocumentGuid.ZahlenmodulGrundsatzfragenBestaetigungsvermerk, Texts.Bestaetigungsvermerk);
            ExecuteNativeCommand(insertCommand);
            
            // Placeholder {0} is the Zahlenmodul folder id, so matching documents get that folder
            // as their parent.
            var moveDocumentToNewFolder = string.Format("UPDATE WpDocument SET ParentFolderPersistenceId ='{0}' WHERE DefaultDocumentPersistenceId = '68f96d4c-6041-4a19-82f2-63e42b669c16'", WpDefaultFolderGuid.Zahlenmodul);
            ExecuteNativeCommand(moveDocumentToNewFolder);

            var moveTemplateToolsToNewFolder = string.Format("UPDATE TemplateTool SET ParentFolderPersistenceId ='{0}' WHERE ReferencedPersistenceId = 'ZAHLENMODUL-GRUNDSATZFRAGEN-BESTAETIGUNGSVERMERK'", WpDefaultFolderGuid.Zahlenmodul);
            ExecuteNativeCommand(moveTemplateToolsToNewFolder);

            // Rows that still reference the given GUID are pointed at the Zahlenmodul folder id
            // instead.
            var updateReferencedPersistenceIdInTemplateTools = string.Format("UPDATE TemplateTool SET ReferencedPersistenceId = '{0}' WHERE ReferencedPersistenceId = '68F96D4C-6041-4A19-82F2-63E42B669C16'", WpDefaultFolderGuid.Zahlenmodul);
            ExecuteNativeCommand(updateReferencedPersistenceIdInTemplateTools);

        }

        public override void Down()
        {
        }
    }
}
