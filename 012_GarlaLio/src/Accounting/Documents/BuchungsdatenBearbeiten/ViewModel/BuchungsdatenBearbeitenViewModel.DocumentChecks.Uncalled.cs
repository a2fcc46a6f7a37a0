/*
 * Holds ordering and predicate helpers for the booking-data view model. Three wrappers hand
 * SortAllTrees the filter plus an ascending and a descending selector. The rest are single-item
 * tests on document GUIDs, tree structure, settings and report nodes, shaped for use as LINQ
 * predicates or sort keys. HasAccountAssignment is the only helper that queries the repository.
 */
using System;
using System.Linq;
using System.Windows;
using ReportGenerator.ReportModels;
using MinoTia.Algorithm;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, IPersistentViewModel, ITreeViewSelectedItemManager
    {
        #region Methods
        private void ApplyFirstTreeOrder(string filter)
        {
            // Passes both directions of the value ordering; which one applies is decided inside
            // SortAllTrees.
            SortAllTrees(filter, OrderByValue, OrderByValueDescending);
        }
        private void ApplySecondTreeOrder(string filter)
        {
            SortAllTrees(filter, OrderByLevel, OrderByLevelDescending);
        }
        private void ApplyThirdTreeOrder(string filter)
        {
            SortAllTrees(filter, OrderByInlineName, OrderByInlineNameDescending);
        }
        private bool HasAccountAssignment(WpDocument doc)
        {
            // Takes the first assignment row carrying this document's GUID, so duplicate rows
            // don't matter and a document with no rows yields false.
            var assignment = Repository.GetRepository<AccountToWpDocumentAssignment>().FirstOrDefault(t => t.WpDocumentGuid == doc.WpDocumentGuid);
            return assignment != null;
        }
        #endregion

        #region Filter methods
        private bool MatchesAccountDocumentGuid(WpDocument doc)
        {
            // True only for account documents whose AccountImportingVerwendenWhere is still null.
            return doc.IsAccount && doc.AccountImportingVerwendenWhere == null;
        }
        private bool IsAccountOwnedDocument(WpDocument doc)
        {
            // The structure check runs first, so the user-defined GUID is compared only for
            // documents of that tree structure.
            if (doc.Was != WpTreeitemStructure.Guid) return false;
            return doc.WpDocumentGuid == WpDefaultDocumentGuid.UserDefined;
        }
        private bool IsExpenseOwnedDocument(WpDocument doc)
        {
            if (doc.Was != WpTreeitemStructure.Guid) return false;
            return doc.WpDocumentGuid == WpDefaultDocumentGuid.UserDefined;
        }
        private bool SettingMatchesDocumentKey(WpSetting setting)
        {
            // Matches a fixed literal name with ordinary case-sensitive string equality.
            return setting.Name == "SettingName";
        }
        private bool IsLossTakeoverIncomeItem(WpDocTreeItem c)
        {
            return c.Document.WpDocumentGuid == WpDefaultDocumentGuid.VerlustuebernahmeErtrag;
        }
        private bool IsProfitCarryforwardItem(WpDocTreeItem c)
        {
            return c.Document.WpDocumentGuid == WpDefaultDocumentGuid.GewinnVerlustvortrag;
        }
        private bool IsUnassignedAssetDocument(WpDocument doc)
        {
            // True when the document is neither the asset-side nor the income-side unassigned
            // import document; a null GUID also passes, since Equals with null returns false.
            return !WpDefaultDocumentGuid.AccountImportingVermoegenslageNichtZugewiesen.Equals(doc.WpDocumentGuid) &&
                !WpDefaultDocumentGuid.AccountImportingErtragslageNichtZugewiesen.Equals(doc.WpDocumentGuid);
        }
        private int GetDocumentSortKey(WpDocument doc)
        {
            return doc.SortOrder;
        }
        private bool IsUnassignedAccountImportDocument(WpDocument doc)
        {
            // The null check guards .Value, and only the asset-side unassigned document matches,
            // not the income-side one.
            return doc.WpDocumentGuid != null &&
                doc.WpDocumentGuid.Value.Equals(WpDefaultDocumentGuid.AccountImportingVermoegenslageNichtZugewiesen);
        }
        private int GetDocumentOrderKey(WpDocument doc)
        {
            return doc.SortOrder;
        }
        private bool HasNodeReportValue(Node<ReportItem> node)
        {
            // A null Value yields false instead of throwing, and only total rows count.
            return node.Value != null && node.Value.IsTotal;
        }
        #endregion
    }
}
