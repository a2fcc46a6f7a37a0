// Stands in for Microsoft.Office.Interop.Word (the Word automation interface): Word is a host program this build does not carry, so starting it fails as on a machine without Office.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel
    {
        wdAlertsNone = 0,
        wdAlertsAll = -1
    }

    public enum WdExportFormat
    {
        wdExportFormatPDF = 17,
        wdExportFormatXPS = 18
    }

    public enum WdExportOptimizeFor
    {
        wdExportOptimizeForPrint = 0,
        wdExportOptimizeForOnScreen = 1
    }

    public enum WdExportRange
    {
        wdExportAllDocument = 0
    }

    public enum WdExportItem
    {
        wdExportDocumentContent = 0
    }

    public enum WdExportCreateBookmarks
    {
        wdExportCreateNoBookmarks = 0
    }

    public class Application
    {
        /// <summary>Like the COM class factory on a machine without Word: throws.</summary>
        public Application()
        {
            throw new COMException("Microsoft Word is not installed on this machine.");
        }

        public bool Visible { get; set; }

        public WdAlertLevel DisplayAlerts { get; set; }

        public bool Interactive { get; set; }

        /// <summary>
        /// Never set in this stub, so it stays null; in Word it is the collection of open
        /// documents.
        /// </summary>
        public Documents Documents { get; private set; }

        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
        }
    }

    public interface Documents
    {
        Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null);
    }

    public interface Document
    {
        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport = false,
            WdExportOptimizeFor OptimizeFor = WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange Range = WdExportRange.wdExportAllDocument,
            int From = 1, int To = 1, WdExportItem Item = WdExportItem.wdExportDocumentContent, bool IncludeDocProps = false, bool KeepIRM = true,
            WdExportCreateBookmarks CreateBookmarks = WdExportCreateBookmarks.wdExportCreateNoBookmarks, bool DocStructureTags = true,
            bool BitmapMissingFonts = true, bool UseISO19005_1 = false, object ExportFormatPayload = null);
    }
}
