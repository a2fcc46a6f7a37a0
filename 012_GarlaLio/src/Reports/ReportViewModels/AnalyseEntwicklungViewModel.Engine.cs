// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
namespace GarlaLio.Reports.ReportViewModels
{
    public partial class AnalyseEntwicklungViewModel
    {
        /// <summary>
        /// The report's rows; nothing generates this report (the constructor only sets the root), and the rows come from
        /// pages kept out of this build (see AnalyseEntwicklungViewModel.Uncalled.cs), so it adds none.
        /// </summary>
        protected override void GenerateReport()
        {
        }
    }
}
