/*
 * Moves a run of balance-sheet positions one place down under the fixed parent default document,
 * one target per command. Every call re-reads its target's current SORT_ORDER, so shifts add up: a
 * row after the k-th target ends k places higher, and each target's former slot is left empty.
 */
using System.ComponentModel;
using Mindscape.LightSpeed.Migrations;
using GarlaLio.Interface.Constants;

// ReSharper disable once CheckNamespace
namespace MigrationManager
{
    [Description("Correct order for positions")]
    [Migration("20150827132500")]
    public class MoveBilanzpositions : Migration
    {
        public override void Up()
        {
            // {0} is the step and {1} the target guid; the subquery is evaluated against the rows
            // before the update, so the target itself is shifted too.
            const string queryToChangeSortOrder = @"
UPDATE [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_DETAIL] SET SORT_ORDER = SORT_ORDER + {0} WHERE SORT_ORDER >= (SELECT SORT_ORDER FROM [ELS_WPSTATIC_COCKPIT_WP_DEFAULT_DOCUMENT_DETAIL] WHERE GUID = '{1}') AND WP_DEFAULT_DOCUMENT_GUID = '16dd1c67-458b-425d-9d34-ab5f86017c36'";

            // Example: targets at 10 and 20 become 11 and 21 after this call; the next call reads
            // 21 and moves it to 22, leaving 10 and 21 free.
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.NegativesKapitalPhg));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.NegativesKapitalKommanditisten));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.AktiverUnterschiedsbetrag));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragAktiv));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.Eigenkapital));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.AusgleichspostenAktivierteEigeneAnteile));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.Investitionszuschuesse));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.Rueckstellungen));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.Verbindlichkeiten));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenPassiv));
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentGuid.PassiveLatenteSteuern));
            // This target comes from WpDefaultDocumentDavonGuid.Tree rather than
            // WpDefaultDocumentGuid, but the same parent filter applies to it.
            ExecuteNativeCommand(string.Format(queryToChangeSortOrder, 1, WpDefaultDocumentDavonGuid.Tree.DavonVermerkeInnerhalb));
        }

        public override void Down()
        {}
    }
}
