/*
 * Inserts a root default folder for Investitionszuschuesse, copies template tools into it with a
 * stored procedure, then rewrites the copied texts. The copy has to come before the rewrite, since
 * the rewrite selects rows whose VariantId is the new folder's id.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20190724112500")]
    public class AddInvestitionFolders : Migration
    {
        public AddInvestitionFolders()
            : base()
        {
        }

        public override void Up()
        {
            // A null parent id makes the new default folder a root folder, placed at position 20.
            var parentFoldersPresisenceId = (System.Guid?)null;
            var insertCommand = DefaultConfigHelpers.GetSQLInsertDefaultFolder(WpDefaultFolderGuid.Investitionszuschuesse, Texts.BordereauEN_Investitionszuschuesse_Header, 20, "H.", true, true, true, false, 
                parentFoldersPresisenceId, WpDefaultDocumentGuid.Investitionszuschuesse, "Investitionszuschuesse");
            ExecuteNativeCommand(insertCommand);
            var copyTemplates = string.Format("EXEC CopyTemplateToolVariantAccount '9236D511-C9F9-485A-917B-096C909C0B47', '{0}';", WpDefaultFolderGuid.Investitionszuschuesse);
            ExecuteNativeCommand(copyTemplates);
            // The inner REPLACE runs first and swaps '//Beteiligung' for
            // '//Investitionszuschüsse'; the outer one then swaps the source GUID for the
            // lowercase name. Convert to varchar(max) gives REPLACE a plain string argument.
            var updateTemplates = string.Format("UPDATE TemplateTool SET Text = REPLACE(REPLACE(Convert(varchar(max),Text), '//Beteiligung', '//Investitionszuschüsse'), '9236D511-C9F9-485A-917B-096C909C0B47', 'investitionszuschuesse') WHERE VariantId='{0}'", WpDefaultFolderGuid.Investitionszuschuesse);
            ExecuteNativeCommand(updateTemplates);
        }

        public override void Down()
        {
        }
    }
}
