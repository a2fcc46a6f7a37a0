/*
 * Builds movable group-box sections for a spreadsheet-style report page from named templates. Each
 * extension method on a Page creates a template, fills its "gbHeader" frame with a header text or
 * a grid of row view models, and returns it. All methods except CreateGenericTemplate also set a
 * row id and allow pagination only when the report type is Cropped.
 * CreateAccountCurrentAndLastYear walks a document tree, lists accounts with optional group
 * captions and subtotals, puts header rows on top and ends with a total row. All these methods
 * read the shared static ExcelReportSettings, so it must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using MinoTia;
using MinoTia.Moveable;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
    public static class ExcelTemplateLoader
    {
        /// <summary>
        /// Puts the given text into the header of the template's "gbHeader" frame; the same steps
        /// as CreateHeader, but with the "Excel_SubHeader" template.
        /// </summary>
        public static SynMoveableGroupBox CreateSubHeader(this Page thisPage, string subHeader, string rowId)
        {
            var template = thisPage.CreateTemplate<SynMoveableGroupBox>("Excel_SubHeader");

            template.SetMoveableRowId(rowId);
            // Pagination is turned on only for Cropped reports and off for every other report
            // type.
            template.SetPaginationAllowed(ExcelReportSettings.ReportType == ExcelReportsType.Cropped);

            template.SetGroupBoxFrameHeader("gbHeader", subHeader);

            return template;
        }

        public static SynMoveableGroupBox CreateHeader(this Page thisPage, string header, string rowId)
        {
            var template = thisPage.CreateTemplate<SynMoveableGroupBox>("Excel_Header");

            template.SetMoveableRowId(rowId);
            template.SetPaginationAllowed(ExcelReportSettings.ReportType == ExcelReportsType.Cropped);

            template.SetGroupBoxFrameHeader("gbHeader", header);

            return template;
        }

        public static SynMoveableGroupBox CreateHeaderAccountsSummary(this Page thisPage, string subHeader, string subHeader2,
                        double currentYear, double lastYear, string rowId)
        {
            var template = thisPage.CreateTemplate<SynMoveableGroupBox>("Excel_HeaderAccountsSummary");

            template.SetMoveableRowId(rowId);
            template.SetPaginationAllowed(ExcelReportSettings.ReportType == ExcelReportsType.Cropped);

            var excelVM = new ObservableCollection<BrimeZoRowViewModel>();
            // The current-year row gets the share-location label only when
            // UseShareLocationCurrentYear is set, otherwise an empty label; its last argument is
            // true unless the report type is Grouped.
            excelVM.Add(new BrimeZoRowViewModel(ExcelReportSettings.UseShareLocationCurrentYear ? Properties.Resources.ShareLocation : String.Empty, WpPageHelper.GetGuJahrFormatForExcelLastTwoYears, currentYear, ExcelReportSettings.ReportType != ExcelReportsType.Grouped));
            // The last-year row shows subHeader2, with the Shareholder resource text put in front
            // of it when UseShareLocation is set.
            excelVM.Add(new BrimeZoRowViewModel(ExcelReportSettings.UseShareLocation ? Properties.Resources.Shareholder + subHeader2 : subHeader2, WpPageHelper.GetGuJahrFormatForExcelLastTwoYears, lastYear, ExcelReportSettings.ReportType != ExcelReportsType.Grouped));

            template.SetGroupBoxFrameContent("gbHeader", WpExcelControl.CreateExcelGrid(excelVM));
            template.SetGroupBoxFrameHeader("gbHeader", subHeader);

            return template;
        }

        /// <summary>
        /// Builds the same two year rows as CreateHeaderAccountsSummary, but from the
        /// "Excel_AccountsSummary" template.
        /// </summary>
        public static SynMoveableGroupBox CreateAccountsSummary(this Page thisPage, string subHeader, string subHeader2,
                        double currentYear, double lastYear, string rowId)
        {
            var template = thisPage.CreateTemplate<SynMoveableGroupBox>("Excel_AccountsSummary");

            template.SetMoveableRowId(rowId);
            template.SetPaginationAllowed(ExcelReportSettings.ReportType == ExcelReportsType.Cropped);

            var excelVM = new ObservableCollection<BrimeZoRowViewModel>();
            excelVM.Add(new BrimeZoRowViewModel(ExcelReportSettings.UseShareLocationCurrentYear ? Properties.Resources.ShareLocation : String.Empty, WpPageHelper.GetGuJahrFormatForExcelLastTwoYears, currentYear, ExcelReportSettings.ReportType != ExcelReportsType.Grouped));
            excelVM.Add(new BrimeZoRowViewModel(ExcelReportSettings.UseShareLocation ? Properties.Resources.Shareholder + subHeader2 : subHeader2, WpPageHelper.GetGuJahrFormatForExcelLastTwoYears, lastYear, ExcelReportSettings.ReportType != ExcelReportsType.Grouped));

            template.SetGroupBoxFrameContent("gbHeader", WpExcelControl.CreateExcelGrid(excelVM));
            template.SetGroupBoxFrameHeader("gbHeader", subHeader);

            return template;
        }

        /// <summary>
        /// Lists the accounts under a document with current and last-year balances, grouped by
        /// child document when there is more than one, and ends with a total built from the
        /// passed-in sums.
        /// </summary>
        public static SynMoveableGroupBox CreateAccountCurrentAndLastYear(this Page thisPage, WpBilanzDocumentsTree documentTree,
                        WpDocument document, string currentYear, string lastYear, double sumCurrentYear, double sumLastYear,
                        bool showZeroAccounts, string rowId)
        {
            var list = new List<WpDocument>();
            // For the subscribed-capital document, direct children are picked by ParentId, kept
            // only if active and not one of the two outstanding-contribution documents, and sorted
            // by SortOrder.
            if (document.DocumentGuid.Equals(WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile))
            {
                list = documentTree.Documents.Where(x => x.ParentId.Equals(document.Id) && x.IsActive
                    && !x.DocumentGuid.Equals(WpDefaultDocumentGuid.AusstehendeEinlagenKommanditisten)
                    && !x.DocumentGuid.Equals(WpDefaultDocumentGuid.AusstehendeEinlagenKomplementaere)).OrderBy(y => y.SortOrder).ToList();
            }
            else
            {
                // Any other document uses the tree's child lookup, keeping children that are
                // active, not hidden and not deleted.
                list = documentTree.GetChildDocuments(document, false).Where(x => x.IsActive && !x.IsHidden && !x.IsDeleted).ToList();
            }
            // With no usable children, the document itself becomes the only group, so its own
            // accounts are listed without captions or subtotals.
            if (list.Count == 0)
            {
                list.Add(document);
            }

            var template = thisPage.CreateTemplate<SynMoveableGroupBox>("Excel_AccountCurrentAndLastYear");

            template.SetMoveableRowId(rowId);
            template.SetPaginationAllowed(ExcelReportSettings.ReportType == ExcelReportsType.Cropped);

            var excelVM = new ObservableCollection<BrimeZoRowViewModel>();

            // Grouping is on only for two or more groups; then each group that has accounts gets a
            // caption row, its account rows and a subtotal row.
            bool isGrouped = list.Count > 1;
            foreach (var subList in list)
            {
                double sumSubListCurrentYear = 0.0;
                double sumSubListLastYear = 0.0;
                var subAccounts = documentTree.GetAccounts(subList);
                if (!showZeroAccounts)
                {
                    // Accounts that are zero in both years are dropped unless showZeroAccounts is
                    // set.
                    subAccounts.RemoveAll(x => x.Guthaben == 0.0 && x.Guthaben_VV == 0.0);
                }
                if (isGrouped && subAccounts != null && subAccounts.Count > 0)
                {
                    var subCategory = documentTree.GetCategoryName(subList);
                    if (!String.IsNullOrWhiteSpace(subCategory))
                    {
                        // When the document has an attribute name, the caption reads "name:
                        // category"; a blank category name still yields a caption row.
                        if (!String.IsNullOrWhiteSpace(WpPageHelper.GetDocumentNameFromAttribute(subList)))
                        {
                            subCategory = WpPageHelper.GetDocumentNameFromAttribute(subList) + ": " + subCategory;
                        }
                    }
                    excelVM.Add(new BrimeZoRowViewModel(subCategory));
                }

                foreach (var account in subAccounts)
                {
                    // Subtotals add the raw signed balances; the absolute value is taken only
                    // after the sum, so balances of -50 and 20 give -30, shown as 30 when
                    // ShowAbsoluteValues is set.
                    sumSubListCurrentYear += account.Guthaben;
                    sumSubListLastYear += account.Guthaben_VV;
                    excelVM.Add(new BrimeZoRowViewModel(account, isGrouped));
                }

                if (isGrouped)
                {
                    if (subAccounts.Count > 0)
                    {
                        var vm = new AccountCurrentAndLastYearSum(RowType.Sum);
                        vm.CurrentYear(document.ShowAbsoluteValues ? Math.Abs(sumSubListCurrentYear) : sumSubListCurrentYear);
                        vm.LastYear(document.ShowAbsoluteValues ? Math.Abs(sumSubListLastYear) : sumSubListLastYear);
                        excelVM.Add(vm);
                    }
                }
            }

            // Both flags count the data rows before any header row is inserted; zero or one data
            // row counts as single.
            bool isSingleRow = excelVM.Count <= 1;
            bool hasNoRows = excelVM.Count == 0;

            int rowNumber = 0;
            // Header rows go on top in order: the year labels, an optional share-location row,
            // then the format row, at index 0 and 1, or 0 to 2 with share location on.
            excelVM.Insert(rowNumber, new BrimeZoRowViewModel(String.Empty, currentYear, lastYear, ExcelReportSettings.ReportType != ExcelReportsType.Grouped));
            if (ExcelReportSettings.UseShareLocation || ExcelReportSettings.UseShareLocationCurrentYear)
            {
                rowNumber++;
                excelVM.Insert(rowNumber, new BrimeZoRowViewModel(String.Empty,
                    ExcelReportSettings.UseShareLocationCurrentYear ? Properties.Resources.ShareLocation : String.Empty,
                    ExcelReportSettings.UseShareLocation ? Properties.Resources.ShareLocation : String.Empty,
                    ExcelReportSettings.ReportType != ExcelReportsType.Grouped));
            }
            rowNumber++;
            // The format row's last flag is false when at most one data row exists.
            excelVM.Insert(rowNumber, new BrimeZoRowViewModel(String.Empty, WpPageHelper.GetGuJahrFormatForExcelLastTwoYears,
                WpPageHelper.GetGuJahrFormatForExcelLastTwoYears, !isSingleRow));

            // The sum row is appended when there are several rows, or when nothing but the headers
            // exists. The second test uses the count taken before the header rows were inserted
            // above.
            if (!isSingleRow || hasNoRows)
            {
                // if there are excel rows available then insert an empty row
                if (excelVM.Count > 0 && isGrouped)
                {
                    // insert empty row, so values are not on account-row
                    excelVM.Add(new BrimeZoRowViewModel(String.Empty));
                }
                // The grand total comes from the sums passed in by the caller, not from the
                // account balances added up above.
                var vm = new AccountCurrentAndLastYearSum(RowType.Sum);
                if (document.ShowAbsoluteValues)
                {
                    vm.CurrentYear(Math.Abs(sumCurrentYear));
                    vm.LastYear(Math.Abs(sumLastYear));
                }
                else
                {
                    vm.CurrentYear(sumCurrentYear);
                    vm.LastYear(sumLastYear);
                }
                excelVM.Add(vm);
            }
            else
            {
                // With exactly one data row, that row is itself marked as the sum row instead of
                // adding a total; after the inserts it is still the last row, and nothing changes
                // unless it is an AccountCurrentAndLastYear.
                var accountVM = excelVM.Last() as AccountCurrentAndLastYear;
                if (accountVM != null)
                {
                    accountVM.SetRowType(RowType.Sum);
                }
            }

            var gridContent = WpExcelControl.CreateExcelGrid(excelVM);
            template.SetGroupBoxFrameContent("gbHeader", gridContent);

            return template;
        }

        /// <summary>
        /// Places the given grid view model straight into the "gbHeader" frame, without setting a
        /// row id or pagination.
        /// </summary>
        public static SynMoveableGroupBox CreateGenericTemplate(this Page thisPage, string templateName, BrimeZoGridViewModel excelVM)
        {
            var template = thisPage.CreateTemplate<SynMoveableGroupBox>(templateName);

            template.SetGroupBoxFrameContent("gbHeader", excelVM);

            return template;
        }
    }
}
