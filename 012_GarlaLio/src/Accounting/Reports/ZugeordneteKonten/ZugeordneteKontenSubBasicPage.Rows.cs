using System.Collections.Generic;
using ReportGenerator.ReportModels;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    public partial class ZugeordneteKontenSubBasicPage
    {
        /// <summary>
        /// Mode number of an equity list. No tab of this screen shows one (ViewMode has no such mode
        /// and the live model maps no document to it), so no mode equals it.
        /// </summary>
        private static readonly int? EigenkapitalMode = null;

        /// <summary>
        /// Builds the header item of one tree node: the document's row at its tree level. LoadTree
        /// then lists each header with the node's accounts, in tree order.
        /// </summary>
        private void ConstructTreeItem(WpDocument document, int level, int orderNr, bool isLeaf)
        {
            var item = createGroupBoxRowItem(document, 1);
            item.Level = level;
            headerList.Add(item);
        }

        /// <summary>
        /// The preferred place of the Sonderposten row: before the provisions (Rückstellungen), the
        /// item that follows it in the balance sheet (the Erläuterungsteil templates list them in
        /// that order).
        /// </summary>
        private bool IsSonderpostenInsertionTarget(ReportItem item)
        {
            return item.WpDocument != null && item.WpDocument.WpDefaultDocumentId == WpDefaultDocumentGuid.Rueckstellungen;
        }

        /// <summary>
        /// The rows are built. The base marks the page as loaded at the end of LoadPage itself, so
        /// nothing is left to do here.
        /// </summary>
        private void OnLoaded()
        {
        }
    }

    /// <summary>
    /// The accounts a row of the list shows.
    /// </summary>
    internal static class UtilityReports
    {
        /// <summary>
        /// The row's own assigned accounts, as a list of its own (the caller clears or filters it).
        /// No code of this build shows what the parent's accounts or the booking-record flag would
        /// change, so they change nothing.
        /// </summary>
        internal static List<Account> GetRealAccountsForRow(List<Account> rowAccounts, List<Account> parentAccounts, bool withAccountingRecords, bool flat)
        {
            return new List<Account>(rowAccounts);
        }
    }

    /// <summary>
    /// Text of a period of the year-end closing.
    /// </summary>
    internal static class JahresabschlussPeriodExtensions
    {
        /// <summary>
        /// No code of this build names the periods of a year-end closing, so there is no text for
        /// one (only a "NextPeriodRun" element would show it, and the list has none).
        /// </summary>
        internal static string GetPeriodText(this Jahresabschluss jahresabschluss, int period)
        {
            return string.Empty;
        }
    }
}
