/*
 * Builds balance sheet report entries for a single accounting statement. LoadPositions finds the
 * statement's root document by RootGuid, which SetRootGuid assigns. It then keeps the statement's
 * visible, unmapped documents that are not sum, change or hidden-account documents, in position
 * order. Each top-level group under the root is mapped to its ordered children in
 * DocumentDictionary. GenerateReport resets DavonVermerke and hands each group key to
 * AddDocumentsToReport.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LinqToDB;
using ReportGenerator.ReportHelpers;
using ReportGenerator.ReportHelpers.ClassDefinitions;
using ReportGenerator.ReportHelpers.ClassDefinitions.Documents;
using ReportGenerator.ReportHelpers.ClassDefinitions.Groups;
using ReportGenerator.ReportHelpers.ClassDefinitions.Layout;
using ReportGenerator.ReportHelpers.ClassDefinitions.Lines;
using ReportGenerator.ReportHelpers.ClassDefinitions.Portions;
using ReportGenerator.ReportViewModels;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ReportViewModels;
using WPSoftShared.Extensions;

namespace Holders
{
    using Constants = GarlaLio.Interface.Constants;
    // ReSharper disable once ClassNeverInstantiated.Global
    internal sealed class BalanceSheetReportViewModel : BilanzViewModel
    {
        /// <inheritdoc />
        public BalanceSheetReportViewModel(Jahresabschluss jahresabschluss) : base(jahresabschluss)
        {
        }

        /// <inheritdoc />
        protected override void LoadPositions(bool onlyVisibleDocuments)
        {
            // The context is disposed when the method returns, so every query result must be
            // materialized before then.
            using var db = new WpSoftDatabase();

            // The root is looked up under this view model's accounting statement.
            var rootDocument = db.WpDocuments
               .FirstOrDefault(x => x.JahresabschlussId == Jahresabschluss.Id
                    && x.WpDefaultDocumentId == RootGuid);

            // Without a root document for this statement, nothing is loaded and CurrentWpDocuments
            // keeps its previous value.
            if (rootDocument != null)
            {
                // LoadWith eager-loads WpDefaultDocument because the context is gone by the time
                // the report reads these documents.
                var documentMap = db.WpDocuments
                   .LoadWith(x => x.WpDefaultDocument)
                   .Where(x => x.JahresabschlussId == Jahresabschluss.Id
                        && x.HideAccounts == false
                        && x.IsChangeDocument == false
                        && x.IsSumDocument == false
                        && x.Mapping == 0
                        && x.IsVisible
                        && x.IsVisibleForAccounting)
                   .OrderBy(x => x.Position)
                   .ToList();

                CurrentWpDocuments = documentMap;

                // Filtering the in-memory list avoids a second query. Only level-one groups whose
                // parent is the root become keys.
                var documents = CurrentWpDocuments
                   .Where(x => x.Level == 1
                        && x.DocumentType == WpDocumentType.Group
                        && x.ParentId == rootDocument.Id)
                   .OrderBy(x => x.Position).ToList();

                foreach (var wpDocument in documents)
                {
                    // Children come from the already filtered list, so sum, change or invisible
                    // documents never appear under a group.
                    var mapping = CurrentWpDocuments.Where(x => x.ParentId == wpDocument.Id)
                       .OrderBy(x => x.Position).ToList();

                    DocumentDictionary.Add(wpDocument, mapping);
                }
            }
        }

        /// <inheritdoc />
        protected override void GenerateReport()
        {
            DavonVermerke = new List<WpDocument>();

            var documents = DocumentDictionary.Select(x => x.Key).ToList();

            foreach (var d in documents)
            {
                // Each group is passed alone as a one-element list, with both numeric arguments
                // set to zero.
                AddDocumentsToReport(0, 0, new List<WpDocument> { d });
            }
        }

        /// <inheritdoc />
        protected override void SetRootGuid()
        {
            // The MenuV default document marks the root under which the balance sheet groups are
            // searched.
            RootGuid = Constants.WpDefaultDocumentGuid.MenuV;
        }

        /// <inheritdoc />
        public override void CheckReport()
        {
            // The parameterless check always delegates with false.
            CheckReport(false);
        }
    }
}
