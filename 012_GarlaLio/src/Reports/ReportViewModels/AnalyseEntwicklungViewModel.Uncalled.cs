// Kept out of the build (*.Uncalled.cs): nothing calls this member (the constructor never generates the report); it needs WpBasicPage and ZugeordneteKontenSubBasicPage.Counter (kept out) and WpDocument.Wert and a list API (Add/Count) on the view model, which exist nowhere.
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
    public partial class AnalyseEntwicklungViewModel
    {
        protected override void GenerateReport()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                // Picks the stored document of the current year-end audit that belongs to the
                // assigned-accounts development list.
                var doc = db.WpDocuments.LoadWith(n => n.WpDefaultDocument).Where(n => n.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && n.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKontenEntwicklung).FirstOrDefault();
                var bp = new WpBasicPage(doc, doc.Wert);

                int i = 0;
                // Only sub-pages of type ZugeordneteKontenSubBasicPage are added; other content of
                // the stored page is left out. Each gets an even counter, so the pages are
                // numbered 0, 2, 4 and so on.
                foreach (var page in bp.OfType<ZugeordneteKontenSubBasicPage>())
                {
                    page.Counter = i;
                    i += 2;
                    // Adding at this.Count appends, so the report keeps the order the pages have
                    // in the stored document.
                    this.Add(this.Count, page);
                }
            }
        }

    }
}
