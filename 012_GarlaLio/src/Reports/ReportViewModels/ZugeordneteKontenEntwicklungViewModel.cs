/*
 * Binds a report view model for a Jahresabschluss to one fixed default document guid; the class is
 * partial, and item numbering is not supported.
 */
using System.Linq;
using LinqToDB;
using ReportGenerator.ReportModels;
using GarlaLio.Accounting.Reports.ZugeordneteKonten;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public partial class ZugeordneteKontenEntwicklungViewModel : AbstractReportViewModel
    {
        public ZugeordneteKontenEntwicklungViewModel(Jahresabschluss jap) : base(jap)
        {
            // Runs only after the base constructor has taken the Jahresabschluss, so RootGuid is
            // set once base setup returns.
            this.SetRootGuid();
        }

        protected override string GetNumbering(int level, int count, ReportItem item)
        {
            // Any request to number a report item fails with NotSupportedException.
            throw new System.NotSupportedException();
        }

        protected override void SetRootGuid()
        {
            // Uses the same constant guid for every Jahresabschluss passed in.
            this.RootGuid = WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKontenEntwicklung;
        }
    }
}
