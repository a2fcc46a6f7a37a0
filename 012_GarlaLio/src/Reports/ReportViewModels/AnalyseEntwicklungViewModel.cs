/*
 * Report view model built from a Jahresabschluss that fixes its root to one default document and
 * refuses item numbering; the rest comes from AbstractReportViewModel.
 */
using System.Linq;
using LinqToDB;
using ReportGenerator.ReportModels;
using GarlaLio.Accounting.Reports.ZugeordneteKonten;
using GarlaLio.Documents;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public partial class AnalyseEntwicklungViewModel : AbstractReportViewModel
    {
        public AnalyseEntwicklungViewModel(Jahresabschluss jap) : base(jap)
        {
        }

        protected override string GetNumbering(int level, int count, ReportItem item)
        {
            // Any request for an item number fails with NotSupportedException, whatever the level,
            // count or item.
            throw new System.NotSupportedException();
        }

        protected override void SetRootGuid()
        {
            // The root GUID is a fixed constant and does not depend on the Jahresabschluss passed
            // in.
            RootGuid = WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKontenEntwicklung;
        }
    }
}
