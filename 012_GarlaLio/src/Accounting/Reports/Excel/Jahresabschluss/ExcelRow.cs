/*
 * Holds the data for one output row: its source report item and position, visual level, numbering,
 * name, four optional sums and row-type flags. The methods navigate the report definition's flat
 * ReportItems list by VisualLevel to find a row's parent or the items that follow it. GetNextItems
 * and the static GetParentRow treat a level-0 item as a section boundary and never cross it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.ReportModels;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
    public class ExcelRow
    {
        public ReportItem reportItem;
        /// <summary>
        /// Position of reportItem in ReportDefinition.ReportItems. IsParentRowInList relies on it
        /// matching that list, while GetNextItems and GetParentRow look the item up with IndexOf
        /// instead.
        /// </summary>
        public int reportItemIndex;
        public int VisualLevel;
        public string numbering;
        public string name;
        public double? sum1;
        public double? sum2;
        public double? sum3;
        public double? sum4;
        public BilanzRowType rowType;
        public bool appendEmptyRow; // Hat es eine Bedeutung für den angefügten leeren Abschnitt
        public bool isFirstRowAfterHeader;
        public ReportItem nextReportItem;

        public void SetBoldIfVirtualLevel0AndSumOrRoot()
        {
            // Only level-0 rows whose item is a sum or root get the bold-border flag; the OR keeps
            // any flags already set.
            if (VisualLevel == 0)
                if (reportItem != null)
                    if (reportItem.IsSum() || reportItem.IsRoot)
                        rowType |= BilanzRowType.BoldBorderFirstCellInSummaryCell;
        }

        /// <summary>
        /// Returns true only when the nearest row above with a lower level is a DocumentNode whose
        /// WpDocumentId appears in the list. With levels [0, 1, 2, 2] and this row at index 3, the
        /// walk passes index 2 and stops at index 1.
        /// </summary>
        public bool IsParentRowInList(GarlaLio.Reports.ReportViewModels.IReportViewModel reportViewModel,
            List<System.Guid> wpDocumentIdsList)
        {
            var isParentRowInList = false;
            if (reportViewModel != null)
                if (this != null && wpDocumentIdsList != null && reportItem != null)
                    if (wpDocumentIdsList.Count > 0) // nur nötig, wenn auch DocumentIds angegeben sind
                    {
                        var index = reportItemIndex;
                        // Index 0 has no rows above it, and an index past the end of the list is
                        // skipped, so both return false.
                        if (index > 0)
                            if (index < reportViewModel.ReportDefinition.ReportItems.Count)
                            {
                                ReportItem parentRow = null;
                                // Walks upward past rows on the same or a deeper level and stops at
                                // the first row with a lower level or at index 0; at index 0 that
                                // row is taken even if it is not on a lower level.
                                do // nach oben zum Parent-Row Wurzel wandern
                                {
                                    index -= 1;
                                    parentRow = reportViewModel.ReportDefinition.ReportItems[index];
                                } while (parentRow.VisualLevel >= reportItem.VisualLevel && index > 0);

                                // A parent of any other item type gives false. Unlike
                                // GetParentRow, this walk can land on a level-0 row.
                                if (parentRow.ItemType == ReportItemType.DocumentNode)
                                    isParentRowInList = wpDocumentIdsList.Contains(parentRow.WpDocumentId.Value);
                            }
                    }

            return isParentRowInList;
        }

        public List<ReportItem> GetNextSums(GarlaLio.Reports.ReportViewModels.IReportViewModel reportViewModel)
        {
            return this.GetNextItems(reportViewModel, x => x.IsSum());
        }

        /// <summary>
        /// Scans forward from the item after this row's reportItem up to the next level-0 item and
        /// collects every item the predicate accepts. It returns an empty list if reportItem is not
        /// in the list or an argument is null.
        /// </summary>
        public List<ReportItem> GetNextItems(GarlaLio.Reports.ReportViewModels.IReportViewModel reportViewModel,
            Func<ReportItem, bool> where)
        {
            var items = new List<ReportItem>();
            if (reportViewModel != null)
                if (where != null)
                {
                    var index = reportViewModel.ReportDefinition.ReportItems.IndexOf(reportItem);
                    if (index >= 0)
                    {
                        var i = index + 1;
                        while (i < reportViewModel.ReportDefinition.ReportItems.Count)
                        {
                            var item = reportViewModel.ReportDefinition.ReportItems[i];

                            // The break comes before the predicate is applied, so the level-0 item
                            // that ends the section is never collected.
                            if (item.VisualLevel == 0) break;
                            if (where(item)) items.Add(item);

                            i += 1;
                        }
                    }
                }

            return items;
        }

        public ReportItem GetParentRow(GarlaLio.Reports.ReportViewModels.IReportViewModel reportViewModel)
        {
            if (reportViewModel != null)
                return GetParentRow(reportViewModel.ReportDefinition.ReportItems, reportItem);

            return null;
        }

        /// <summary>
        /// Walks backward and returns the first item with a lower level. It stops at a level-0 item
        /// without returning it, so it gives null for the first item, for level-0 rows and for rows
        /// directly under a level-0 item. With levels [0, 1, 2, 2], the item at index 3 gets index
        /// 1.
        /// </summary>
        public static ReportItem GetParentRow(IList<ReportItem> reportItems, ReportItem row)
        {
            if (reportItems != null)
                if (row != null)
                {
                    var Level = row.VisualLevel;
                    var indexReportItem = reportItems.IndexOf(row);

                    if (indexReportItem > 0)
                        for (var k = indexReportItem - 1; k >= 0; k -= 1)
                        {
                            var reportItem = reportItems[k];
                            if (reportItem.VisualLevel == 0) break;
                            if (reportItem.VisualLevel < Level)
                                return reportItem;
                        }
                }

            return null;
        }
    }
}
