/*
 * Lays out an Excel sheet of report items, each shown with a current-year value, a previous-year
 * value and their difference, plus subtotals. CreateExcelReport walks Report.ReportItems in order
 * and acts on the item kind. A root item starts a new block on its own printed page, with a
 * two-row header from FillReportGroup. A comment item writes a heading, and any other item writes
 * a numbered value row. Row position is kept in the inherited CurrentRow, which every helper reads
 * and advances, so the helpers must run in the order shown; after a block's last value row,
 * AddTotals writes SUM rows and the block's frame lines are drawn.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using ReportGenerator.ReportModels;
using System;
using System.Linq;

namespace GarlaLio.Reports.ExcelReports {

    public class VermoegenslageExcelReport : ExcelReportBase {

        /// <summary>
        /// Row where the walk over the items begins; the first root block's header lands four rows
        /// below it, at row 13.
        /// </summary>
        private const int ReportStartRow = 9;
        private const int WidthMorethan18 = 55;
        private const int Width18 = 50;
        private const int Width17 = 45;
        private const int Width16 = 40;
        private const int Width7 = 7;
        private const int Width6 = 6;
        private const int Width5 = 5;
        private const int Width4 = 4;
        private const int Width3 = 10;

        /// <summary>
        /// Header row of the current root block; the block's vertical frame lines start here.
        /// </summary>
        private int firstDataRow;
        /// <summary>
        /// Row just after a block's totals row, drawn 6 high as a thin closing strip; outer frame
        /// lines end on it and inner ones one row earlier.
        /// </summary>
        private int lastDataRow;

        public VermoegenslageExcelReport() {
        }

        public override string ReportFilename => "Vermögenslage";
        public override string ReportName => "Vermögenslage";

        protected override void AddPageHeader(ExcelWorksheet worksheet) {
            base.AddPageHeader(worksheet);
            var rangeNr = worksheet.Cells[1, 1];
            var headerText = "Nr.";
            DateTime when = Report.Stichtag;
            // Cell A1 gets "Nr." followed directly by the four-digit year of the Stichtag, with no
            // space between.
            rangeNr.Value = headerText + when.ToString("yyyy");
        }
        protected override void AddPrintPageHeader(ExcelWorksheet worksheet) {
            // &T is the Excel header code for the print time, so odd and even printed pages both
            // show the time of printing at the right.
            worksheet.HeaderFooter.OddHeader.RightAlignedText = "Bankname" + string.Format(" - Um: {0} Uhr", "&T");
            worksheet.HeaderFooter.EvenHeader.RightAlignedText = "Bankname" + string.Format(" - Um: {0} Uhr", "&T");
        }

        protected override void CreateExcelReport(ExcelWorksheet worksheet) {

            CurrentRow = ReportStartRow;

            // Row span of the current block's value rows, passed to AddTotals; both are cleared at
            // each root and after each totals row, so blocks never share sums.
            int? startRow = null;
            int? endRow = null;

            var lastGroup = Report.ReportItems.Last();

            for (int i = 0; i < Report.ReportItems.Count(); i++) {

                var currentGroup = Report.ReportItems.ElementAt(i);
                // A reference comparison with the last item marks the end of the list, where
                // nextGroup stays null.
                var nextGroup = (currentGroup != lastGroup) ? Report.ReportItems.ElementAt(i + 1) : null;

                if (currentGroup.IsRoot) {
                    // Every root but the first forces a page break at the current row, so each
                    // block prints on a new page.
                    if (currentGroup != Report.ReportItems.First()) {
                        worksheet.Row(CurrentRow).PageBreak = true;
                    }
                    // Four rows of space in all precede the header; e.g. the first root moves from
                    // row 9 to row 13.
                    CurrentRow += 2;
                    CurrentRow += 2;

                    firstDataRow = CurrentRow;

                    FillReportGroup(worksheet, currentGroup.Name);
                    startRow = null;
                    endRow = null;
                } else if (currentGroup.IsComment) {
                    FormatHeaderCell(worksheet.Cells[CurrentRow, currentGroup.Level + 1]);
                    worksheet.Cells[CurrentRow, currentGroup.Level + 1].Value = currentGroup.Name;
                    // A heading is followed by one empty row.
                    CurrentRow += 2;
                } else {
                    // Level-2 items get an empty row above them, and the first one after a reset
                    // opens the sum range.
                    if (currentGroup.Level == 2) {
                        CurrentRow += 1;
                        if (!startRow.HasValue) {
                            startRow = CurrentRow;
                        }
                    }

                    // The item before a root, or the last item, closes the block; endRow is taken
                    // before this row is written, so it is this item's own row.
                    if (nextGroup == null || nextGroup.IsRoot) {
                        endRow = CurrentRow;
                    }

                    worksheet.Cells[CurrentRow, currentGroup.Level].Value = currentGroup.Numbering;
                    // Level 2 text goes to column 10, level 3 to 11 and level 4 to 12; these
                    // columns are hidden at the end, and the copy below carries the text and its
                    // wrap into the visible merged range.
                    int textColumn = 10 + currentGroup.Level - 2;
                    worksheet.Cells[CurrentRow, textColumn].Value = currentGroup.Name;
                    worksheet.Cells[CurrentRow, textColumn].Style.WrapText = true;
                    worksheet.Cells[CurrentRow, textColumn].Copy(worksheet.Cells[CurrentRow, currentGroup.Level + 1]);
                    // The merged text range runs from the column after the number up to column 6.
                    // Deeper levels therefore get narrower text. It is merged after the copy, as a
                    // copy into part of a merged range throws.
                    worksheet.Cells[CurrentRow, currentGroup.Level + 1, CurrentRow, 6].Merge = true;
                    worksheet.Cells[CurrentRow, currentGroup.Level + 1, CurrentRow, 6].Style.WrapText = true;

                    worksheet.Row(CurrentRow).Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
                    worksheet.Row(CurrentRow).Style.VerticalAlignment = ExcelVerticalAlignment.Top;

                    if (currentGroup.Level == 2) {
                        worksheet.Cells[CurrentRow, 1, CurrentRow, 9].Style.Font.Bold = true;
                    }

                    worksheet.Cells[CurrentRow, 7, CurrentRow, 9].Style.Numberformat.Format = "#,##0.00";
                    worksheet.Cells[CurrentRow, 7, CurrentRow, 9].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    worksheet.Cells[CurrentRow, 7, CurrentRow, 9].Style.VerticalAlignment = ExcelVerticalAlignment.Top;

                    if (currentGroup.CurrentYearValue.HasValue) {
                        worksheet.Cells[CurrentRow, 7].Value = currentGroup.CurrentYearValue.Value;
                    }
                    if (currentGroup.PreviousYearValue.HasValue) {
                        worksheet.Cells[CurrentRow, 8].Value = currentGroup.PreviousYearValue.Value;
                    }
                    // The difference column gets a live formula whenever either year has a value,
                    // e.g. G17-H17; Excel treats an empty cell as zero.
                    if (currentGroup.CurrentYearValue.HasValue || currentGroup.PreviousYearValue.HasValue) {
                        worksheet.Cells[CurrentRow, 9].Formula = string.Format("{0}-{1}", worksheet.Cells[CurrentRow, 7].Address, worksheet.Cells[CurrentRow, 8].Address);
                    }

                    CurrentRow += 1;

                    // Trace for a block whose single level-2 item sits at row 17: CurrentRow is 18
                    // here, row 18 is left blank, the sums go to row 19, lastDataRow becomes 20
                    // and the next item starts from row 21.
                    if (startRow.HasValue && endRow.HasValue) {
                        CurrentRow += 1;
                        AddTotals(worksheet, startRow.Value, endRow.Value);
                        lastDataRow = CurrentRow;
                        CurrentRow += 1;

                        DrawHorizantalLine(worksheet, lastDataRow + 1, 9, true);
                        DrawVerticalLine(worksheet, 1, firstDataRow, lastDataRow, true);
                        DrawVerticalLine(worksheet, 2, firstDataRow, lastDataRow - 1, false);
                        DrawVerticalLine(worksheet, 7, firstDataRow, lastDataRow - 1, false);
                        DrawVerticalLine(worksheet, 8, firstDataRow, lastDataRow - 1, false);
                        DrawVerticalLine(worksheet, 9, firstDataRow, lastDataRow - 1, false);
                        DrawVerticalLine(worksheet, 10, firstDataRow, lastDataRow, true);
                        worksheet.Row(lastDataRow).Height = 6;

                        startRow = null;
                        endRow = null;
                    }
                }
            }
            // Leaves CurrentRow three rows below the last output.
            CurrentRow += 1;

            CurrentRow += 1;
            CurrentRow += 1;

            // Hides the per-level text columns filled above; only the merged copies in columns up
            // to 6 stay visible.
            worksheet.Column(10).Hidden = true;
            worksheet.Column(11).Hidden = true;
            worksheet.Column(12).Hidden = true;
        }

        /// <summary>
        /// Columns 1 to 5 hold the numbering levels and column 6 ends the merged text. Columns 7 to
        /// 9 hold amounts with two decimals and a thousands separator.
        /// </summary>
        protected override void InitColumnWidths(ExcelWorksheet worksheet) {
            worksheet.Column(1).Width = Width3;
            worksheet.Column(2).Width = Width4;
            worksheet.Column(3).Width = Width5;
            worksheet.Column(4).Width = Width6;
            worksheet.Column(5).Width = Width7;
            worksheet.Column(6).Width = Width16;
            worksheet.Column(7).Style.Numberformat.Format = "#,##0.00";
            worksheet.Column(7).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(7).Width = 15;
            worksheet.Column(8).Style.Numberformat.Format = "#,##0.00";
            worksheet.Column(8).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(8).Width = 15;
            worksheet.Column(10).Width = WidthMorethan18;
            worksheet.Column(9).Style.Numberformat.Format = "#,##0.00";
            worksheet.Column(9).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(9).Width = 15;
            worksheet.Column(11).Width = Width18;
            worksheet.Column(12).Width = Width17;
        }

        private void AddTotals(ExcelWorksheet worksheet, int fromRow, int toRow) {
            // Each SUM spans rows fromRow to toRow in its own column, e.g. SUM(G17:G20); AddTotals
            // leaves CurrentRow one row past the totals row.
            worksheet.Cells[CurrentRow, 7].Formula = string.Format("SUM({0})", new ExcelAddress(fromRow, 7, toRow, 7).Address);
            SetSumStyle(worksheet.Cells[CurrentRow, 7]);
            worksheet.Cells[CurrentRow, 8].Formula = string.Format("SUM({0})", new ExcelAddress(fromRow, 8, toRow, 8).Address);
            SetSumStyle(worksheet.Cells[CurrentRow, 8]);
            worksheet.Cells[CurrentRow, 9].Formula = string.Format("SUM({0})", new ExcelAddress(fromRow, 9, toRow, 9).Address);
            SetSumStyle(worksheet.Cells[CurrentRow, 9]);
            CurrentRow += 1;
        }

        private void FillReportGroup(ExcelWorksheet worksheet, string title) {
            // Draws a line at the header row. It then writes a bold first row with the Stichtag
            // year, the title and the current time, and a bold second row with today's date.
            DrawHorizantalLine(worksheet, CurrentRow, 9, true);

            worksheet.Cells[CurrentRow, 1].Value = Report.Stichtag;
            worksheet.Cells[CurrentRow, 1].Style.Numberformat.Format = "yyyy";
            worksheet.Cells[CurrentRow, 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            // TotalDays turns the time of day into Excel's fraction of a day, e.g. 18:00 becomes
            // 0.75, which the hh:mm format shows as a clock time.
            worksheet.Cells[CurrentRow, 8].Value = DateTime.Now.TimeOfDay.TotalDays;
            worksheet.Cells[CurrentRow, 8].Style.Numberformat.Format = "hh:mm";
            worksheet.Cells[CurrentRow, 8].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Row(CurrentRow).Style.Font.Bold = true;
            worksheet.Cells[CurrentRow, 9].Value = "Übertrag";
            worksheet.Cells[CurrentRow, 9].Style.Numberformat.Format = "mm";
            worksheet.Cells[CurrentRow, 9].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, 2].Value = title;
            worksheet.Cells[CurrentRow, 2].Style.Font.Bold = true;

            CurrentRow += 1;

            // Columns 7, 8 and 9 receive the same date, shown as year, month and year by their
            // formats.
            worksheet.Cells[CurrentRow, 7].Value = DateTime.Now.Date;
            worksheet.Cells[CurrentRow, 7].Style.Numberformat.Format = "yyyy";
            worksheet.Cells[CurrentRow, 7].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, 8].Value = DateTime.Now.Date;
            worksheet.Cells[CurrentRow, 8].Style.Numberformat.Format = "mm";
            worksheet.Cells[CurrentRow, 8].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, 9].Value = DateTime.Now.Date;
            worksheet.Cells[CurrentRow, 9].Style.Numberformat.Format = "yyyy";
            worksheet.Cells[CurrentRow, 9].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Row(CurrentRow).Style.Font.Bold = true;

            DrawHorizantalLine(worksheet, CurrentRow + 1, 9, false);
            // Skips the lined row below, so value rows start two rows under the date row.
            CurrentRow = CurrentRow + 2;
        }
    }
}
