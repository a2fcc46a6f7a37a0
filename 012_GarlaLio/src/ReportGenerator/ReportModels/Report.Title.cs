namespace ReportGenerator.ReportModels
{
    public partial class Report
    {
        /// <summary>
        /// Title and subtitle of the statement that BilanzBasicPage.SetReportTitle shows. No view
        /// model of this build sets them, so they stay null and the page keeps its own heading.
        /// </summary>
        public string Title { get; set; }

        public string Subtitle { get; set; }
    }
}
