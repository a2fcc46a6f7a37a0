using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using ReportGenerator.ReportViewModels;
using GarlaLio.Commands;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Constants = GarlaLio.Interface.Constants;

namespace GarlaLio.Reports.ReportViewModels
{
    // Kept out of the build: nothing calls LoadPositions (no base class declares it); it overrides a member that exists nowhere.
    internal sealed partial class AnlagenspiegelViewModel
    {
        /// <summary>
        /// Baut zusätzlich die folgende Allocation (Verschachtelung) auf:
        /// Menü V ~> Level-1-Dokument ~> Level-2-Dokument
        /// </summary>
        protected override void LoadPositions(bool onlyVisibleDocuments)
        {
            // A fresh connection is opened per load, so the loaded documents are detached from any
            // other context.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                List<WpDocument> level1Documents = null;
                // The menu V root and the child documents below are looked up under this view
                // model's own closing.
                var menu5Doc = db.WpDocuments.FirstOrDefault(wd =>
                    wd.JahresabschlussId == Jahresabschluss.Id && wd.WpDefaultDocumentId == RootGuid);

                // Without a menu V root the document dictionary stays as it was, and the report
                // gets no positions.
                if (menu5Doc != null)
                {
                    // Only visible, mapped, ordinary documents count; change, sum and
                    // account-hiding documents are excluded before any nesting is built.
                    CurrentWpDocuments = db.WpDocuments.LoadWith(x => x.WpDefaultDocument)
                        .Where(doc => doc.JahresabschlussId == Jahresabschluss.Id && !doc.HideAccounts && !doc.IsChangeDocument && !doc.IsSumDocument &&
                                      doc.Mapping == 1 && doc.IsVisible && doc.IsVisibleForAccounting).OrderBy(doc => doc.Position).ToList();
                    // Level-1 documents must be fixed-asset mapped and hang directly under the
                    // menu V root, in position order.
                    level1Documents = CurrentWpDocuments.Where(doc =>
                        doc.Mapping == 1 && doc.VirtualMappingType == VirtualMappingType.AnlageVermoegen && doc.ParentWpDocumentId == menu5Doc.Id).OrderBy(
                        doc => doc.Position).ToList();

                    foreach (var level1Document in level1Documents)
                    {
                        // Level-2 children without a user-defined or default name are dropped, so
                        // unnamed documents never appear as rows.
                        var level2Documents = CurrentWpDocuments.Where(doc =>
                            doc.IsVisibleForAccounting && doc.ParentWpDocumentId == level1Document.Id && !string.IsNullOrEmpty(doc.UserdefinedNameOrDefault)).OrderBy(doc => doc.Position).ToList();
                        // A level-1 document already present as a key throws here, so the
                        // dictionary must be empty before loading.
                        DocumentDictionary.Add(level1Document, level2Documents);
                    }
                }
            }
        }
    }
}
