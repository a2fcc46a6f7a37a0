// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
namespace ReportGenerator.ReportModels
{
    public partial class Report
    {
        /// <summary>Short name of the company; AbstractReportViewModel sets it, nothing reads it.</summary>
        public string CompanyID { get; set; }
    }
}
