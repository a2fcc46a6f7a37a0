using LinqToDB;
using Newtonsoft.Json;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using GarlaLio.MVVM.Trees;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarlaLio.Documents.AuftragsPlanung
{
    public partial class AuftragsPlanungRepository
    {
        private void SelectAssignedDocuments(List<WpDocument> documents)
        {
            if (WpDocumentFinder.IsAutoSelectionEnabled)
            {
                // Auto-selection only marks active, non-deleted documents below the root level
                // whose default document is assignable and that have a tab or pop-up; it never
                // clears a selection.
                var filterDocuments = documents.Where(doc => doc.IsActive && !doc.IsDeleted && doc.Level > 0 && WpDocumentFinder.IsAssignableDocument(doc.WpDefaultDocumentId)).Where(HasAssignments);
                foreach (var doc in filterDocuments)
                {
                    doc.IsSelected = true;
                }
            }

            // A document is also selected when any other document in the list is related to it,
            // whatever the auto-selection setting; deleted documents are skipped here.
            foreach (var doc in documents.Where(doc => doc.IsDeleted == false))
            {
                if (documents.Any(other => IsRelatedDocument(other, doc)))
                {
                    doc.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// returns all documents in MenuV which differ from the stored documents
        /// </summary>
        /// <returns></returns>
        public List<WpDocument> GetChangedMenuVDocuments(WpSoftDatabase db)
        {
            var tree = Tab1.Tree;
            List<WpDocument> all = new List<WpDocument>();
            List<WpDocument> changedDocuments = new List<WpDocument>();
            List<WpDocTreeItem> descendants = new List<WpDocTreeItem>();

            // alle Dokumente vom aktuellen Jahresabschluss holen
            all = db.WpDocuments.Where(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();

            // Only the first category whose document is MenuV is used; when there is none the
            // result is an empty list.
            var root = tree.FindAllTreeItems<CategoryViewModel>().FirstOrDefault(ct => ct.Document.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV);
            if (root != null)
            {
                foreach (var rootItem in root.Children)
                {
                    descendants.AddRange(tree.FindAllTreeItemsDFS<WpDocTreeItem>(rootItem));
                }

                foreach (var d in descendants)
                {
                    // Tree items without a data context are ignored and never reported as changed.
                    if (!WpNullableHelper.HasNoValue(d.DataContext))
                    {
                        var doc = all.FirstOrDefault(current => current.Id == d.Document.Id);

                        // A document counts as changed when it is not stored for the current
                        // Jahresabschluss yet, or when its deleted flag differs from the stored
                        // one; other field changes are not compared.
                        if (doc != null)
                        {
                            if (d.Document.IsDeleted == doc.IsDeleted)
                            {
                                continue;
                            }
                        }

                        changedDocuments.Add(d.Document);
                    }
                }
            }

            return changedDocuments;
        }

        public List<WpDocument> GetFilterDocuments(List<Guid> rootDocuments)
        {
            var tree = MainPage.Tab1.Tree;
            var results = new List<WpDocument>();
            foreach (var guid in rootDocuments)
            {
                // Each root GUID is expected to match a tree item; the first match is used as the
                // start of the depth-first walk.
                WpDocTreeItem root = tree.FindAllTreeItems<WpDocTreeItem>().FirstOrDefault(ct => ct.Document.WpDefaultDocumentId == guid);
                var docs = tree.FindAllTreeItemsDFS<WpDocTreeItem>(root).Select(doc => doc.Document);
                results.AddRange(docs);
            }
            return results;
        }

        public void AttachTab1(WpSoftDatabase db)
        {
            if (WpSingleton.Instance.RoleEditEnabled)
            {
                var changedDocuments = GetChangedMenuVDocuments(db);
                // Changes under these five balance-sheet sections lock the Vorabdurchfuehrung form
                // field further down.
                var allDocs = GetFilterDocuments(new List<Guid>() { WpDefaultDocumentGuid.ImmaterielleVermoegensGegenstaende, WpDefaultDocumentGuid.Sachanlagen, WpDefaultDocumentGuid.Finanzanlagen, WpDefaultDocumentGuid.ForderungenSonstigeVgg, WpDefaultDocumentGuid.Verbindlichkeiten });

                // Intersect compares the document instances themselves, so a match needs the same
                // objects in both lists, not just equal ids.
                var intersect = allDocs.Intersect(changedDocuments).ToList();
                if (intersect.Count > 0)
                {
                    var className = typeof(VorabdurchfuehrungMPHPage).FullName;
                    var vorabDocument = db.WpDocuments.FirstOrDefault(doc => doc.WpDefaultDocument.ClassName == className && doc.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
                    if (vorabDocument != null)
                    {
                        var formalfeld = db.WpFormalfelds.FirstOrDefault(f => f.WpDocumentId == vorabDocument.Id);
                        if (formalfeld != null)
                        {
                            formalfeld.Locked = true;
                            db.Save(formalfeld);
                        }
                    }
                }

                var inventoryDocument = TreeRepository.Documents.FirstOrDefault(doc => doc.WpDefaultDocumentId == WpDefaultDocumentGuid.Vorraete);
                if (inventoryDocument != null)
                {
                    // The inventory observation document is enabled and selected only while some
                    // document is related to the inventory document, and it is written back only
                    // when that changes its entity state.
                    bool isInventoryUsed = TreeRepository.Documents.Any(doc => IsRelatedDocument(doc, inventoryDocument));
                    var observationDocument = TreeRepository.Documents.FirstOrDefault(doc => doc.WpDefaultDocumentId == WpDefaultDocumentGuid.Inventurbeobachtung);
                    if (observationDocument != null)
                    {
                        observationDocument.IsEnabled = isInventoryUsed;
                        observationDocument.IsSelected = isInventoryUsed;
                        if (observationDocument.EntityState != EntityState.Unchanged)
                        {
                            db.UpdateDocument(observationDocument);
                            db.Save(observationDocument);
                        }
                    }
                }
            }
        }

        public bool SaveTab1(WpSoftDatabase db)
        {
            var tree = Tab1.Tree;
            // Dirty tree items are saved before anything else, so the checks and deletions below
            // see their current state.
            var docs = tree.FindAllTreeItems<WpDocTreeItem>().Where(doc => doc.IsDirty).ToList();
            docs.ForEach(d => tree.SaveTreeDocument(d, false));

            var value = false;

            // Checking any document on level 1 or 2 makes the continuation document visible and
            // locks all its form fields as read-only.
            if (tree.FindAllTreeItems<WpDocTreeItem>().Any(d => d.IsChecked && d.Document != null && d.Document.Level >= 1 && d.Document.Level <= 2))
            {
                var defaultDocument = WpDefaultDocumentFinder.GetByClassName("");
                if (defaultDocument != null)
                {
                    // The continuation document returned here is used without a null check.
                    var fortfuehrungDocument = WpAbschlussService.GetFortfuehrungDocument(defaultDocument, WpSingleton.Instance.CurrentJahresabschluss);
                    fortfuehrungDocument.IsVisible = true;
                    var formalfelds = WpFormalfeldService.GetAllFormalfeldByDokumentId(db, fortfuehrungDocument);
                    foreach(var formalfeld in formalfelds)
                    {
                        formalfeld.Locked = true;
                        formalfeld.IsReadOnly = true;
                    }
                    db.Save(formalfelds);
                }
            }

            // The deleted list is copied before AttachTab1 and the tree save run, so the time and
            // audit items of these documents can still be found afterwards.
            var deletedDocuments = TreeRepository.DeletedDocuments.ToList();
            AttachTab1(db);
            db.Save(Tab1Formalfeld);

            var deletedTimeItems = new List<TimeManagementItem>();
            foreach (var deletedDocument in deletedDocuments)
            {
                // All time entries of a deleted document are removed from the database and from
                // the in-memory list, so none are saved again further down.
                deletedTimeItems.AddRange(TimeManagementItems.Where(t => t.WpDocumentId == deletedDocument.Id).ToList());
            }
            foreach (var item in deletedTimeItems)
            {
                db.Delete(item);
            }
            TimeManagementItems = TimeManagementItems.Except(deletedTimeItems).ToList();

            var deletedAudits = new List<AuditStrategyItem>();
            // AuditStrategies may be null, in which case audit cleanup and saving are skipped.
            if (AuditStrategies != null)
            {
                foreach (var deletedDocument in deletedDocuments)
                {
                    deletedAudits.AddRange(AuditStrategies.Where(a => a.WpDocumentId == deletedDocument.Id).ToList());
                }
                foreach (var audit in deletedAudits)
                {
                    db.Delete(audit);
                }
                AuditStrategies = AuditStrategies.Except(deletedAudits).ToList();
            }

            // The result becomes true when a deleted document was already stored; documents that
            // were only new are dropped without counting as a change.
            value |= TreeRepository.DeletedDocuments.Any(newDoc => newDoc.EntityState != EntityState.New);
            tree.Save();
            // The tree and the repository are saved before the time and audit items, which are
            // then saved per remaining document.
            TreeRepository.Save(db);

            foreach (var doc in TreeRepository.Documents)
            {
                db.Save(TimeManagementItems.Where(t => t.WpDocumentId == doc.Id).ToList());
                if (AuditStrategies != null)
                {
                    // The result also becomes true when any audit entry is still new.
                    value |= AuditStrategies.Any(x => x.EntityState == EntityState.New);
                    db.Save(AuditStrategies.Where(a => a.WpDocumentId == doc.Id).ToList());
                }
            }

            // True means stored documents were deleted or new audit entries were present during
            // the save.
            return value;
        }
        private WpDocumentValue _isTab2Enabled;
        public bool IsTab2Enabled
        {
            get
            {
                if (WpSingleton.Instance.RoleEditEnabled)
                {
                    // Both "1" and "true" count as enabled, yet the setter writes bool.ToString(),
                    // which gives "True" and matches neither, so the getter then reads false. The
                    // flag is also always false without edit rights.
                    return _isTab2Enabled.Wert == "1" || _isTab2Enabled.Wert == "true";
                }

                return false;
            }
            set { _isTab2Enabled.Wert = value.ToString(); }
        }
        private bool? _isAccountingReportEnabled = null;
        public bool IsAccountingReportEnabled
        {
            get
            {
                if (_isAccountingReportEnabled is null)
                {
                    // Read once from the singleton and cached for the lifetime of this repository.
                    _isAccountingReportEnabled = WpSingleton.Instance.HasBilanzGuV;
                }

                return (bool)_isAccountingReportEnabled;
            }
        }
        private WpDocumentValue _tab1ChangesText;
        public byte[] Tab1ChangesText
        {
            get
            {
                return _tab1ChangesText.Value;
            }
            set
            {
                // The value is assigned only when the bytes differ, so setting identical content
                // keeps the entity unchanged.
                if (!EnumerableHelpers.SequenceEqual(_tab1ChangesText.Value, value))
                {
                    _tab1ChangesText.Value = value;
                }
            }
        }
        public WpDocumentValue GetHourRate(Guid teamMemberId)
        {
            // The hour rate is a document value whose key is the rate category followed by the
            // team member's GUID, stored in the Tab 1 context.
            return GetDocumentValue(VariableCategory.PRUEFER_HOURRATE + teamMemberId.ToString(), Tab1ContextId);
        }
        private bool IsHourRateChanged(TeamMemberViewModel vm)
        {
            // Reading the rate goes through GetDocumentValue, which may create the value when it
            // is missing.
            return GetHourRate(vm.Model.Id).EntityState != EntityState.Unchanged;
        }        
    }
}
