/*
 * Rewrites the title of the AndereAktivierteEigenleistungen default document and the text of the
 * template tools that reference it, in three statements run in order.
 */
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

namespace MigrationManager
{
    [Migration("20191113111500")]
    public class RenameEigenleistungen : Migration
    {
        public RenameEigenleistungen()
            : base()
        {
        }

        public override void Up()
        {
            // Title is assigned once in this statement, and Content is cleared. The
            // constants are inserted without escaping, so they must hold no single quote.
            var sqlCommand = string.Format(@"UPDATE [WpDefaultDocument]
SET[Title] = '{2}', [Content] = ''
WHERE[PersistenceId] = '{0}'", WpDefaultDocumentGuid.AndereAktivierteEigenleistungen,
ContentTestBlocks.AktivierteEigenleistungenTitle16, ContentTestBlocks.AktivierteEigenleistungenTitle42,
ContentTestBlocks.AktivierteEigenleistungenParagraph);
            // In this format string, {0} is the default document id and {2} is Title42, so Title42
            // is the title written.
            ExecuteNativeCommand(sqlCommand);

            sqlCommand = string.Format(@"UPDATE [TemplateTool]
SET[Text] = '{1}'
WHERE[ReferencedPersistenceId] = '{2}'", ContentTestBlocks.AktivierteEigenleistungenTitle8, ContentTestBlocks.AktivierteEigenleistungenTitle16, WpDefaultDocumentGuid.AndereAktivierteEigenleistungen);
            // Here {1} is Title16 and {2} is the default document id.
            ExecuteNativeCommand(sqlCommand);

            sqlCommand = string.Format(@"UPDATE [TemplateTool]
SET[Text] = '{1}'
WHERE[ReferencedPersistenceId] = '{2}'", ContentTestBlocks.AktivierteEigenleistungenTitle8, ContentTestBlocks.AktivierteEigenleistungenTitle42, WpDefaultDocumentGuid.AndereAktivierteEigenleistungen);
            // Selects the same TemplateTool rows as the statement above, and here {1} is Title42.
            ExecuteNativeCommand(sqlCommand);
        }

        public override void Down()
        {
        }
    }
}
