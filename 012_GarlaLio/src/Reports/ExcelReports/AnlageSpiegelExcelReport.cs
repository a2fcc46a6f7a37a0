using ReportGenerator.ReportViewModels;

namespace GarlaLio.Reports.ExcelReports
{
    /// <summary>
    ///     Class AnlageSpiegelExcelReport.
    ///     Implements the <see cref="GarlaLio.Reports.ExcelReports.ExcelReportBase" />
    /// </summary>
    /// <seealso cref="GarlaLio.Reports.ExcelReports.ExcelReportBase" />
    internal class AnlageSpiegelExcelReport : ExcelReportBase
    {
        //---------------------------------------------------------------------------------------------------------
        /// <summary>
        ///     Gets the name of the report file.
        /// </summary>
        public override string ReportFilename
        {
            // The export file name and the report name must stay in step with the schedule view
            // model.
            get { return "Anlagenspiegel.xls"; }
        }

        //---------------------------------------------------------------------------------------------------------
        /// <summary>
        ///     Gets the name of the report.
        /// </summary>
        public override string ReportName
        {
            // Display name of the report; the export file carries the same stem.
            get { return "Anlagenspiegel"; }
        }

        //---------------------------------------------------------------------------------------------------------
        /// <summary>
        ///     Initializes a new instance of the <see cref="AnlageSpiegelExcelReport" /> class.
        /// </summary>
        public AnlageSpiegelExcelReport()
        {
        }
    }
}
