// Kept out of the build (*.Uncalled.cs): nothing calls this member (the constructor never generates the report); it needs WpBasicPage(document, title, addHeader), RootItem, ReportItem(page), WpDocument.GetSegmentTitle, which exist nowhere.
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
    public partial class ZugeordneteKontenEntwicklungViewModel
    {
        protected override void GenerateReport()
        {
            using WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
            // Matches only the document of the currently open annual statement that is based on
            // the assigned-accounts development default document.
            WpDocument? document = db.WpDocuments.LoadWith(p => p.WpDefaultDocument)
                .FirstOrDefault(p => p.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
                    p.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulListeZugeordneterKontenEntwicklung);

            // Built without a header; only its ZugeordneteKontenSubBasicPage elements are added to
            // the report tree.
            WpBasicPage report = new(document, document.GetSegmentTitle(), addHeader: false);
            int index = 0;
            foreach (ZugeordneteKontenSubBasicPage page in report.Elements.OfType<ZugeordneteKontenSubBasicPage>())
            {
                page.Index = index;
                // Page indices advance in steps of two, so three sub-pages get 0, 2 and 4.
                index += 2;
                RootItem.AddChild(new ReportItem(page));
            }
        }

    }
}
