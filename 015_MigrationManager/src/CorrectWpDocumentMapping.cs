/*
 * For work-paper documents of type 1009 based on the user-defined default document, copies the
 * detail row's result and starting ids into the document's closing and opening default-document
 * references.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("Correct mapping for all positions")]
    [Migration("20150916163600")]
    public class CorrectWpDocumentMapping : Migration
    {
        public override void Up()
        {
            const string query = @"
UPDATE [ELS_WPSTATIC_COCKPIT_WP_DOCUMENT]
SET
FK_WP_DEFAULT_DOCUMENT_CLOSING_ID = b.WP_DEFAULT_DOCUMENT_RESULT_ID,
FK_WP_DEFAULT_DOCUMENT_OPENING_ID = b.WP_DEFAULT_DOCUMENT_STARTING_ID
FROM [ELS_WPSTATIC_COCKPIT_WP_DOCUMENT] a INNER JOIN [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_DETAIL] b ON a.FK_DEFAULT_DOCUMENT_ID = b.WP_DEFAULT_DOCUMENT_GUID
WHERE [TYPE] = 1009 AND b.GUID = '{0}'
";

            // The guid fills the quoted '{0}' in its standard hyphenated form, so the WHERE clause
            // matches only the UserDefined detail row.
            var myquery = string.Format(query, WpDefaultDocumentGuid.UserDefined);

            ExecuteNativeCommand(myquery);
        }

        public override void Down()
        {}
    }
}
