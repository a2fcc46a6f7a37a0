/*
 * Adds two user-defined report default documents under ZahlenmodulWeitereAnlagen, each followed by
 * the document derived from it, then shifts sort orders to open slots. The same pair of shifts
 * runs in the detail table and in the version element definitions table, each limited to one fixed
 * parent guid, so both orderings stay aligned.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Utilities;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("Add customizable reports")]
    [Migration("20151119121000")]
    public class InsertUserDefinedReports : Migration
    {
        /// <summary>
        /// Each shift adds 1 to every row at or after the target's current SORT_ORDER, so the
        /// target moves down and its old slot is left free. Example: with Gesellschaftsrechtliche
        /// Verhältnisse at 5 and allgemeine Auftragsbedingungen at 8, the first update gives 6 and
        /// 9, the second reads 9 and moves it to 10, leaving 5 and 9 empty. If a target has no row,
        /// the subquery yields NULL and nothing moves.
        /// </summary>
        public override void Up()
        {
            // benutzerdefinierter Bericht 1
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport1, "", "", "", "", 12, "Text AO Anlage", WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport1Text, true, false, false, WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, false, string.Empty, true));
            // The two reports differ only in guid, text guid and the number argument, 12 here and
            // 13 for the second.
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport1.ToString()));

            // benutzerdefinierter Bericht 2
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDefaultDocument(WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport2, "", "", "", "", 13, "Text AO Anlage", WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport2Text, true, false, false, WpDefaultDocumentGuid.ZahlenmodulWeitereAnlagen, false, string.Empty, true));
            ExecuteNativeCommand(DefaultConfigHelpers.GetSQLInsertDocumentByDefaultDocument(WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport2.ToString()));

            // Abweichungen
            {
                // sonstige textbausteine
                const string query = @"
UPDATE [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_DETAIL] SET SORT_ORDER = SORT_ORDER + 1 WHERE SORT_ORDER >= (SELECT SORT_ORDER FROM [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_DETAIL] WHERE GUID = '{0}') AND WP_DEFAULT_DOCUMENT_GUID = '16dd1c67-458b-425d-9d34-ab5f86017c36'";

                // Gesellschaftsrechtliche Verhältnisse
                ExecuteNativeCommand(string.Format(query, WpDefaultDocumentGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse));

                // allgemeine Auftragsbedingungen
                ExecuteNativeCommand(string.Format(query, WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen));
            }

            {
                // sonstige textbausteine - versions
                const string query = @"
UPDATE [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_VERSION_ELEMENT_DEFINITIONS] SET SORT_ORDER = SORT_ORDER + 1 WHERE SORT_ORDER >= (SELECT SORT_ORDER FROM [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_VERSION_ELEMENT_DEFINITIONS] WHERE GUID = '{0}') AND WP_DEFAULT_DOCUMENT_VERSION_GUID = 'C8C7FDC7-DDE3-4DEB-8C1B-4E1033E7C091'";

                // Gesellschaftsrechtliche Verhältnisse
                ExecuteNativeCommand(string.Format(query, WpDefaultDocumentGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse));

                // allgemeine Auftragsbedingungen
                ExecuteNativeCommand(string.Format(query, WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen));
            }
        }

        /// <summary>
        /// Down is empty; a rollback neither removes the reports nor undoes the shifts.
        /// </summary>
        public override void Down()
        {}
    }
}
