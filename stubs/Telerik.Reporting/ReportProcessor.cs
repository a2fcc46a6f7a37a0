// Stands in for Telerik.Reporting.Processing.ReportProcessor (Telerik Reporting): there is no renderer, so printing a report prints nothing.
using System.Drawing.Printing;

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        public PrintController PrintController { get; set; }

        public void PrintReport(IReportDocument reportDocument, PrinterSettings printerSettings)
        {
        }
    }
}
