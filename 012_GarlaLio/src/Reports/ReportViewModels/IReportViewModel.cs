/*
 * View model contract exposing a settable Report from the ReportGenerator models.
 */
using ReportGenerator.ReportModels;

namespace GarlaLio.Reports.ReportViewModels
{
    public interface IReportViewModel
    {
        Report Report { get; set; }
    }
}
