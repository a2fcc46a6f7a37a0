/*
 * Shows the title of the Lagebericht default document again, renames one default document, and
 * moves another under it with a new title.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20191114170100")]
    public class SplitLagebericht : Migration
    {
        public SplitLagebericht() : base()
        {
        }

        public override void Up()
        {
            // HideTitle is set to '0' only on the PruefungLagebericht row.
            var sqlCommand = string.Format(@"UPDATE [WpDefaultDocument] SET [WpDefaultDocument].[HideTitle] = '0' WHERE [PersistenceId] = '{0}'", WpDefaultDocumentGuid.PruefungLagebericht);
            ExecuteNativeCommand(sqlCommand);

            // Title is set to the new value. The N prefix keeps the text as
            // Unicode.
            sqlCommand = @"UPDATE [WpDefaultDocument]
SET[Title] = N'3. Die wirtschaftliche Lage'
WHERE[PersistenceId] = '21AC880E-ED1F-404A-8F51-306F27EF1ED3'";
            ExecuteNativeCommand(sqlCommand);

            // Sets the title and the parent in one statement; the new parent is the row renamed
            // above, so the "3.1" entry ends up under "3.".
            sqlCommand = @"UPDATE [WpDefaultDocument]
SET[Title] = N'3.1 Ertragslage', [ParentDefaultDocument_Id] = '21AC880E-ED1F-404A-8F51-306F27EF1ED3'
WHERE[PersistenceId] = '2dd734f1-020b-4f9f-b974-c562f2071bc0'";
            ExecuteNativeCommand(sqlCommand);
        }

        public override void Down()
        {
        }


    }
}
