// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
namespace GarlaLio.Reports.ReportViewModels
{
    public partial class ZugeordneteKontenEntwicklungViewModel
    {
        /// <summary>
        /// The report's rows; nothing generates this report (the constructor only sets the root). The rows would come from
        /// the development sub-pages (Accounting/Reports/ZugeordneteKonten, in the build) through the kept-out body in
        /// ZugeordneteKontenEntwicklungViewModel.Uncalled.cs, which needs members that exist nowhere, so it adds none.
        /// </summary>
        protected override void GenerateReport()
        {
        }
    }
}
