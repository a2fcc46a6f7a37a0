/*
 * Inserts the Jahresueberschuss default document under the GuV default document, creates its
 * documents, then raises the default's position by one. The GuV parent comes from
 * AddGuvToIndivErtragslage, whose version key is smaller.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20191108153500")]
    public class AddJahresueberschussIndiv : Migration
    {
        public AddJahresueberschussIndiv()
            : base()
        {
        }

        public override void Up()
        {
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.AccountImportingErtragslageJahresueberschuss, ContentTestBlocks.Jahresueberschuss,
                ContentTestBlocks.Jahresueberschuss, ContentTestBlocks.Jahresueberschuss, "", 10, "",
                "", false, false, false, WpDefaultDocumentGuid.AccountImportingErtragslageGuV, false, "", false, 5, false, false, false));

            System.Guid wpDefaultDocumentId = WpDefaultDocumentGuid.AccountImportingErtragslageJahresueberschuss;
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(wpDefaultDocumentId.ToString()));

            // Changes only the WpDefaultDocument row, where position 10 becomes 11; the documents
            // created on the line above are not touched by it.
            var sqlCommand = string.Format(@"update WpDefaultDocument set Position = Position + 1 where PersistenceId = '{0}'", WpDefaultDocumentGuid.AccountImportingErtragslageJahresueberschuss);
            ExecuteNativeCommand(sqlCommand);
        }

        public override void Down()
        {
        }
    }
}
