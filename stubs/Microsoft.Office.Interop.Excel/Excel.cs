// Stands in for Microsoft.Office.Interop.Excel (the Excel automation interface): Excel is a host program this build does not carry, so starting it fails as on a machine without Office.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType
    {
        xlTypePDF = 0,
        xlTypeXPS = 1
    }

    public class Application
    {
        /// <summary>Like the COM class factory on a machine without Excel: throws.</summary>
        public Application()
        {
            throw new COMException("Microsoft Excel is not installed on this machine.");
        }

        public bool AlertBeforeOverwriting { get; set; }

        public bool DisplayAlerts { get; set; }

        public bool EnableAutoComplete { get; set; }

        public Workbooks Workbooks { get; private set; }

        public void Quit()
        {
        }
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null);
    }

    public interface Workbook
    {
        void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null, object Quality = null, object IncludeDocProperties = null,
            object IgnorePrintAreas = null, object From = null, object To = null, object OpenAfterPublish = null, object FixedFormatExtClassPtr = null);
    }
}
