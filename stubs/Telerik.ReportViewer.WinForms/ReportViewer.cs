// Stands in for Telerik.ReportViewer.WinForms.ReportViewer (Telerik Reporting): an empty WinForms control that holds the report it is given and renders nothing.
using System.Windows.Forms;
using Telerik.Reporting;

namespace Telerik.ReportViewer.WinForms
{
    public class ReportViewer : UserControl
    {
        public IReportDocument Report { get; set; }

        public int CurrentPage { get; }

        public bool ShowPrintButton { get; set; }

        public bool ShowExportButton { get; set; }

        public bool ShowRefreshButton { get; set; }

        public bool ShowPageSetupButton { get; set; }

        public void RefreshReport()
        {
        }
    }
}
