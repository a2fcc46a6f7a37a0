// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ReportViewModels;
using MinoTia;
using ReportGenerator.ReportModels;

namespace ReportGenerator.ReportViewModels
{
    /// <summary>
    /// The steps of the balance sheet build. Loading the year's documents, the rows of headlines, documents and sums,
    /// the sums of rows and the validity flag are written; the steps whose rules are not part of this build
    /// (structure, spacers, GuV rows, moving sums, filtering, numbering, balance, collapsing, result set) do nothing.
    /// </summary>
    public partial class BilanzViewModel
    {
        private static void CheckParameterInOverLoadedConstructorWithJapParam(BilanzViewModel viewModel, bool isSilent)
        {
            viewModel.IsSilent = isSilent;
        }

        private static void CreateStructure(BilanzViewModel viewModel, bool value)
        {
        }

        private static void InitializeDocuments(BilanzViewModel viewModel)
        {
            viewModel.CurrentWpDocuments = viewModel.LoadCurrentWpDocuments();
        }

        private static void CreateEmptyRootNode(BilanzViewModel viewModel)
        {
        }

        private static void CreateSpacerElders(BilanzViewModel viewModel)
        {
        }

        private static void CreateGuVElemente(BilanzViewModel viewModel)
        {
        }

        private static void MoveSumDownward(BilanzViewModel viewModel)
        {
        }

        private static void FilterEmptyGroups(BilanzViewModel viewModel)
        {
        }

        private void CreateNumbering()
        {
        }

        private void CheckBilanzgewinnItems() => CheckBilanzgewinnItems(Report.ReportItems);

        private static void DeleteEmptyElements(BilanzViewModel viewModel)
        {
        }

        private static void CreateBalance(BilanzViewModel viewModel)
        {
        }

        private static void CollapseChildren(BilanzViewModel viewModel)
        {
        }

        private static void FinalizeReport(BilanzViewModel viewModel)
        {
        }

        /// <summary>Sums of all rows of the report.</summary>
        private static double[] GetSumDoubleValues(BilanzViewModel viewModel) => SumValues(viewModel.Report.ReportItems);

        private static double[] GetSumDoubleValues(BilanzViewModel viewModel, List<ReportItem> rows) => SumValues(rows);

        private static string FormatNumberValueToString(BilanzViewModel viewModel, double value) => value.ToString("N2");

        /// <summary>Generated without dialogs: the view model's silent mode.</summary>
        private static bool IsAutoGeneration(BilanzViewModel viewModel) => viewModel.IsSilent;

        /// <summary>A report with messages is silent and invalid.</summary>
        private static void SetReportIsvalid(BilanzViewModel viewModel, bool isSilent)
        {
            if (isSilent)
            {
                viewModel.IsSilent = true;
            }
            viewModel.ReportIsValid = !isSilent;
        }

        /// <summary>
        /// A text row without amounts at level 0 (a side header of the balance sheet, which CheckReport and
        /// GenerateReport look for at level 0); what the two numbers of the call place is not part of this build.
        /// </summary>
        private static void AddHeadline(BilanzViewModel viewModel, string text, int first, int second)
        {
            viewModel.Report.ReportItems.Add(new ReportItem { Name = text, IsComment = true, IsVisible = true });
        }

        private static void AddSumRow(BilanzViewModel viewModel, string text, int level, int sumLevel, double[] sums)
        {
            viewModel.Report.ReportItems.Add(new ReportItem
            {
                Name = text,
                Level = level,
                SumLevel = sumLevel,
                IsSum = true,
                // A level-0 sum row is a side's balance total (Bilanzsumme Aktiv/Passiv), which the Excel export draws as SumType 3.
                SumType = level == 0 ? 3 : 0,
                IsVisible = true,
                CurrentYearValue = sums[0],
                PreviousYearValue = sums[1]
            });
        }

        private static void AddReportItemToResultSet(BilanzViewModel viewModel, ReportItem item)
        {
            if (item != null)
            {
                item.IsVisible = true;
                viewModel.Report.ReportItems.Add(item);
            }
        }

        /// <summary>A row for each document.</summary>
        private static void AddDocumentsToOverviewBilanz(BilanzViewModel viewModel, int level, int sumLevel, List<WpDocument> documents)
        {
            foreach (var document in documents ?? new List<WpDocument>())
            {
                AddReportItemToResultSet(viewModel, viewModel.GetReportItem(document, level, sumLevel));
            }
        }

        /// <summary>A row for the document, then a row for each of the documents.</summary>
        private static void AddDocumentToOverviewBilanz(BilanzViewModel viewModel, WpDocument document, int level, int sumLevel, List<WpDocument> documents)
        {
            AddReportItemToResultSet(viewModel, viewModel.GetReportItem(document, level, sumLevel));
            AddDocumentsToOverviewBilanz(viewModel, level, sumLevel, documents);
        }

        private void AddSonderpostenBilanzToOverviewBilanz(WpSoftDatabase db, List<WpDocument> sonderposten)
        {
        }

        private static void AddReportToResultSetAndSaveToDatabase(BilanzViewModel viewModel, WpSoftDatabase db, int resultIndex, double? currentValue, double? previousValue)
        {
        }

        private static string GetNumberingForBilanzViewModel(BilanzViewModel viewModel, int count, bool isUpperCase) => string.Empty;

        private static string GetRomanNumberForBilanzViewModel(BilanzViewModel viewModel, int count) => viewModel.GetRomanLetter(count);

        private static string GetArabicNumbering(int count) => count.ToString();

        /// <summary>The error box texts.</summary>
        private static class ResourceManagerWrapper
        {
            public static string SelectRessource(string text) => text;
        }

        private static class SupportedLanguage
        {
            public static class Resources
            {
                public const string MbErrortitle = "";

                /// <summary>The buttons of the error box.</summary>
                public static IEnumerable<SynMessageBoxButton> MbErrortout => SynMessageBoxButtons.OK;
            }
        }
    }
}
