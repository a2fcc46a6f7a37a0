/*
 * Builds the "Ertragslage" worksheet from the current Report, writing one row per report item
 * under a two-row table header. CreateExcelReport walks Report.ReportItems in order, with
 * CurrentRow as the shared cursor. Two sets of nullable row markers track open ranges: a group
 * opened and closed by marker item names, and a running subtotal range closed by each sum item.
 * AddSubtotals and SetSumStyle write and format the subtotal formulas for those ranges. After the
 * loop, column lines, one hidden column and a closing line are drawn over the rows from _StartRow
 * to _EndRow.
 */
namespace GarlaLio.Reports.ExcelReports
{
    using Holders;
    using OfficeOpenXml;
    using OfficeOpenXml.Drawing;
    using OfficeOpenXml.Style;
    using ReportGenerator.ReportModels;
    using ReportGenerator.ReportViewModels;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GarlaLio.Reports;

    public class ErtragslageExcelReport : ExcelReportBase
    {
        private const int StatusColumn = 9;
        private const int YearColumn = 6;
        private const int SummaryColumn = 10;
        private const int NameWrapLength = 60;
        private const int YearMinus1Column = 5;
        private const int ShortNameLength = 40;
        private const int SpacerColumn = 7;
        private const int EntireIdentColumn = 4;
        private int _EndRow;
        private int _StartRow;
        private ErtragslageViewModel _ErtragslageViewModel;

        public ErtragslageExcelReport()
        {
        }

        public ErtragslageViewModel ErtragslageViewModel
        {
            get { return _ErtragslageViewModel; }
            set { _ErtragslageViewModel = value; }
        }

        public override string ReportFilename
        {
            get { return "Ertragslage.xlsm"; }
        }

        public override string ReportName
        {
            get { return "Ertragslage"; }
        }

        /// <summary>
        /// The base header is written first. The title cell is then overwritten with the report
        /// name followed by the report date, so ReportViewModel and its Report must be set
        /// before the report is built.
        /// </summary>
        protected override void AddPageHeader(ExcelWorksheet worksheet)
        {
            base.AddPageHeader(worksheet);
            // The title cell's row and column come from embedded data, so this cell must match the
            // one the base header reserves for the title.
            ExcelRange cells = worksheet.Cells[EmbeddedData.ReadInt32(27968), EmbeddedData.ReadInt32(27972)];
            string text = "Ertragslage";
            DateTime value = Report.Stichtag;
            // Concat inserts nothing between the report name and the formatted date, so any
            // separator must come from the pooled format string.
            cells.Value = string.Concat(text, value.ToString(StringPool.ReadPackedString(97803)));
        }

        protected override void AddPrintPageHeader(ExcelWorksheet worksheet)
        {
            // Odd and even headers get the same text, so every printed page shows the same
            // right-aligned header whether or not odd and even pages are told apart.
            worksheet.HeaderFooter.OddHeader.RightAlignedText = string.Concat(StringPool.ReadPackedString(99586), string.Format(StringPool.ReadPackedString(99641), StringPool.ReadPackedString(99398)));
            worksheet.HeaderFooter.EvenHeader.RightAlignedText = string.Concat(StringPool.ReadPackedString(99586), string.Format(StringPool.ReadPackedString(99641), StringPool.ReadPackedString(99398)));
        }

        protected override void CreateExcelReport(ExcelWorksheet worksheet)
        {
            // A null marker means no such row has been seen yet. The sum markers bound the range
            // for the next subtotal, and the group markers bound the block summed on the group's
            // closing row.
            int? sumStartRow, sumEndRow, groupStartRow, groupEndRow;
            // The first row comes from embedded data, and AddTableHeader writes there before any
            // item row.
            CurrentRow = EmbeddedData.ReadInt32(27976);
            sumStartRow = null;
            sumEndRow = null;
            groupStartRow = null;
            groupEndRow = null;
            List<int> sumRows = new List<int>();
            // The last item is kept to stop the lookahead at the end of the list and to choose its
            // own bottom border. An empty ReportItems makes Last throw before anything is written.
            ReportItem item = Report.ReportItems.Last<ReportItem>();
            // The start is taken before the table header is added, so the vertical lines drawn
            // after the loop also cross the header rows.
            this._StartRow = CurrentRow;
            this.AddTableHeader(worksheet);
            // Both the start index and the step (below) are read from embedded data, so this loop
            // need not visit every item.
            int num = EmbeddedData.ReadInt32(27980);
            while (num < Report.ReportItems.Count)
            {
                ReportItem reportItem = Report.ReportItems[num];
                // Each item is also traced to the console, indented by its level through
                // LevelToTab.
                Console.WriteLine(string.Format(StringPool.ReadPackedString(99684), this.LevelToTab(reportItem.Level), reportItem.Name));
                // The lookahead is null only for the last item's instance, by reference. If that
                // same instance also appears earlier in the list, it gets no lookahead there
                // either.
                ReportItem reportItem1 = !ReferenceEquals(reportItem, item) ? Report.ReportItems[num + EmbeddedData.ReadInt32(27984)] : null;
                // The group checks run before the comment branch, so a comment item whose name
                // matches can still open or close a group.
                if (reportItem.Level == EmbeddedData.ReadInt32(27988) && reportItem.Name.Contains(StringPool.ReadPackedString(5821)))
                {
                    groupStartRow = CurrentRow;
                }
                // A level-0 item whose name holds this text closes the group. Its row gets lines
                // above and below, bold text and GenerateSumCell results over the rows collected
                // in sumRows.
                if (reportItem.Level == 0 && reportItem.Name.Contains(StringPool.ReadPackedString(5854)))
                {
                    this.DrawHorizantalLine(worksheet, CurrentRow, EmbeddedData.ReadInt32(27992), EmbeddedData.ReadInt32(27996) != 0);
                    groupEndRow = CurrentRow;
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28000), CurrentRow, EmbeddedData.ReadInt32(28004)].Style.Font.Bold = EmbeddedData.ReadInt32(28008) != 0;
                    this.GenerateSumCell(worksheet, worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28012)], sumRows, EmbeddedData.ReadInt32(28016));
                    this.GenerateSumCell(worksheet, worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28020)], sumRows, EmbeddedData.ReadInt32(28024));
                    this.GenerateSumCell(worksheet, worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28028)], sumRows, EmbeddedData.ReadInt32(28032));
                    this.DrawHorizantalLine(worksheet, CurrentRow, EmbeddedData.ReadInt32(28036), EmbeddedData.ReadInt32(28040) != 0);
                }
                // A comment row clears both sum markers, so no subtotal range reaches back past a
                // comment. It does not clear the group markers.
                if (reportItem.IsComment)
                {
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28044)].Value = reportItem.Name;
                    CurrentRow += EmbeddedData.ReadInt32(28048);
                    sumStartRow = null;
                    sumEndRow = null;
                }
                else
                {
                    // While a group is open, every non-sum row is collected. The opening row is
                    // included, because groupStartRow was set above in the same pass. The closing
                    // row is excluded, because groupEndRow is already set when that row reaches
                    // this check.
                    if (groupStartRow.HasValue && !groupEndRow.HasValue && !reportItem.IsSum)
                    {
                        sumRows.Add(CurrentRow);
                    }
                    // The group markers are never reset, so after the group closes every later
                    // item at this level gets these three formulas over the group's start and end
                    // rows. Its row also becomes the start of the next subtotal range.
                    if (reportItem.Level == EmbeddedData.ReadInt32(28052) && groupStartRow.HasValue && groupEndRow.HasValue)
                    {
                        worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28056)].Formula = string.Format(StringPool.ReadPackedString(99709), worksheet.Cells[groupStartRow.Value, EmbeddedData.ReadInt32(28060)].Address, worksheet.Cells[groupEndRow.Value, EmbeddedData.ReadInt32(28064)].Address);
                        this.SetSumStyle(worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28068)], (ExcelBorderStyle)EmbeddedData.ReadInt32(28072));
                        worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28076)].Formula = string.Format(StringPool.ReadPackedString(99709), worksheet.Cells[groupStartRow.Value, EmbeddedData.ReadInt32(28080)].Address, worksheet.Cells[groupEndRow.Value, EmbeddedData.ReadInt32(28084)].Address);
                        this.SetSumStyle(worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28088)], (ExcelBorderStyle)EmbeddedData.ReadInt32(28092));
                        worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28096)].Formula = string.Format(StringPool.ReadPackedString(99709), worksheet.Cells[groupStartRow.Value, EmbeddedData.ReadInt32(28100)].Address, worksheet.Cells[groupEndRow.Value, EmbeddedData.ReadInt32(28104)].Address);
                        this.SetSumStyle(worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28108)], (ExcelBorderStyle)EmbeddedData.ReadInt32(28112));
                        worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28116), CurrentRow, EmbeddedData.ReadInt32(28120)].Style.Font.Bold = EmbeddedData.ReadInt32(28124) != 0;
                        sumStartRow = CurrentRow;
                        sumEndRow = null;
                    }
                    // The name column is offset by the item's level, so deeper items are indented.
                    // For example, a level 2 item lands two columns right of a level 0 item.
                    if (reportItem.ShowText)
                    {
                        worksheet.Cells[CurrentRow, reportItem.Level + EmbeddedData.ReadInt32(28128)].Value = reportItem.Name;
                    }
                    // A range opens only at an item of this level, and only when none is open. Sum
                    // rows and rows reached after a group formula already set sumStartRow
                    // themselves.
                    if (reportItem.Level == EmbeddedData.ReadInt32(28132) && !sumStartRow.HasValue)
                    {
                        sumStartRow = CurrentRow;
                    }
                    // The row just before a sum item closes the range, so the subtotal covers the
                    // rows up to but not including the sum row itself.
                    if (reportItem1 != null && reportItem1.IsSum)
                    {
                        sumEndRow = CurrentRow;
                    }
                    // The merge, wrap and alignment settings are applied to every non-comment row,
                    // sum rows included, before any value or formula is written.
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28136), CurrentRow, EmbeddedData.ReadInt32(28140)].Merge = EmbeddedData.ReadInt32(28144) != 0;
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28148), CurrentRow, EmbeddedData.ReadInt32(28152)].Style.WrapText = EmbeddedData.ReadInt32(28156) != 0;
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28160)].Value = reportItem.Name;
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28164)].Style.WrapText = EmbeddedData.ReadInt32(28168) != 0;
                    // A cell in this row is copied onto another cell of the same row, after the
                    // name and wrap settings above are in place.
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28172)].Copy(worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28176)]);
                    worksheet.Row(CurrentRow).Style.VerticalAlignment = (ExcelVerticalAlignment)EmbeddedData.ReadInt32(28180);
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28184), CurrentRow, EmbeddedData.ReadInt32(28188)].Style.Numberformat.Format = StringPool.ReadPackedString(20902);
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28192), CurrentRow, EmbeddedData.ReadInt32(28196)].Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28200);
                    worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28204), CurrentRow, EmbeddedData.ReadInt32(28208)].Style.VerticalAlignment = (ExcelVerticalAlignment)EmbeddedData.ReadInt32(28212);
                    // A subtotal needs both bounds. A sum item reached with no open range or no
                    // closing row falls through to the else branch and writes its own stored
                    // values instead.
                    if (reportItem.IsSum && sumStartRow.HasValue && sumEndRow.HasValue)
                    {
                        ExcelBorderStyle bottomStyle = (ExcelBorderStyle)EmbeddedData.ReadInt32(28216);
                        // The last item gets its own bottom border, and names containing either
                        // pooled text get a second style. Any other sum row keeps the default set
                        // just above.
                        if (ReferenceEquals(reportItem, item))
                        {
                            bottomStyle = (ExcelBorderStyle)EmbeddedData.ReadInt32(28220);
                        }
                        else if (reportItem.Name.Contains(StringPool.ReadPackedString(99726)) || reportItem.Name.Contains(StringPool.ReadPackedString(99757)))
                        {
                            bottomStyle = (ExcelBorderStyle)EmbeddedData.ReadInt32(28224);
                        }
                        this.AddSubtotals(worksheet, sumStartRow.Value, sumEndRow.Value, bottomStyle);
                        worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28228), CurrentRow, EmbeddedData.ReadInt32(28232)].Style.Font.Bold = EmbeddedData.ReadInt32(28236) != 0;
                        // The sum row starts the next range, so subtotals chain. For example, with
                        // sumStartRow 10 and the item at row 12 followed by a sum item, that sum
                        // row gets the range 10 to 12. The next sum then covers a range that
                        // begins at the first sum row.
                        sumStartRow = CurrentRow;
                        sumEndRow = null;
                    }
                    else
                    {
                        // A missing value leaves its cell empty rather than writing zero.
                        double? amount = reportItem.PreviousYearValue;
                        if (amount.HasValue)
                        {
                            ExcelRange range = worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28240)];
                            amount = reportItem.PreviousYearValue;
                            range.Value = amount.Value;
                        }
                        amount = reportItem.CurrentYearValue;
                        if (amount.HasValue)
                        {
                            ExcelRange range2 = worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28244)];
                            amount = reportItem.CurrentYearValue;
                            range2.Value = amount.Value;
                        }
                        // The row formula is written when at least one value exists, and refers to
                        // both value cells even if one of them was left empty.
                        if (reportItem.PreviousYearValue.HasValue || reportItem.CurrentYearValue.HasValue)
                        {
                            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28248)].Formula = string.Format(StringPool.ReadPackedString(99790), worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28252)].Address, worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28256)].Address);
                        }
                    }
                    // The whole sheet row is made bold, not just the value cells that were made
                    // bold for subtotals.
                    if (reportItem.IsSum)
                    {
                        worksheet.Row(CurrentRow).Style.Font.Bold = EmbeddedData.ReadInt32(28260) != 0;
                    }
                    // Comment rows advance the cursor in their own branch, so each item advances
                    // CurrentRow once.
                    CurrentRow += EmbeddedData.ReadInt32(28264);
                }
                num += EmbeddedData.ReadInt32(28268);
            }
            // The column is hidden only after all rows are written, so its cells still hold their
            // values and formulas.
            worksheet.Column(EmbeddedData.ReadInt32(28272)).Hidden = EmbeddedData.ReadInt32(28276) != 0;
            // CurrentRow has already moved past the last item, so _EndRow is the first row after
            // the written items.
            this._EndRow = CurrentRow;
            this.DrawVerticalLine(worksheet, EmbeddedData.ReadInt32(28280), this._StartRow, this._EndRow, EmbeddedData.ReadInt32(28284) != 0);
            // Some column lines stop an offset short of _EndRow, while the first and last span the
            // full range from _StartRow to _EndRow.
            this.DrawVerticalLine(worksheet, EmbeddedData.ReadInt32(28288), this._StartRow, this._EndRow - EmbeddedData.ReadInt32(28292), EmbeddedData.ReadInt32(28296) != 0);
            this.DrawVerticalLine(worksheet, EmbeddedData.ReadInt32(28300), this._StartRow, this._EndRow - EmbeddedData.ReadInt32(28304), EmbeddedData.ReadInt32(28308) != 0);
            this.DrawVerticalLine(worksheet, EmbeddedData.ReadInt32(28312), this._StartRow, this._EndRow - EmbeddedData.ReadInt32(28316), EmbeddedData.ReadInt32(28320) != 0);
            this.DrawVerticalLine(worksheet, EmbeddedData.ReadInt32(28324), this._StartRow, this._EndRow - EmbeddedData.ReadInt32(28328), EmbeddedData.ReadInt32(28332) != 0);
            this.DrawVerticalLine(worksheet, EmbeddedData.ReadInt32(28336), this._StartRow, this._EndRow, EmbeddedData.ReadInt32(28340) != 0);
            // The row after the last item gets a fixed height, and the closing horizontal line is
            // drawn relative to it.
            worksheet.Row(this._EndRow).Height = EmbeddedData.ReadDouble(28344);
            this.DrawHorizantalLine(worksheet, this._EndRow + EmbeddedData.ReadInt32(28352), EmbeddedData.ReadInt32(28356), EmbeddedData.ReadInt32(28360) != 0);
        }

        /// <summary>
        /// Several columns are given the same number format used by the value cells and
        /// SetSumStyle, so values and subtotals display alike.
        /// </summary>
        protected override void InitColumnWidths(ExcelWorksheet worksheet)
        {
            worksheet.Column(EmbeddedData.ReadInt32(28364)).Width = EmbeddedData.ReadDouble(28368);
            worksheet.Column(EmbeddedData.ReadInt32(28376)).Width = EmbeddedData.ReadDouble(28380);
            worksheet.Column(EmbeddedData.ReadInt32(28388)).Width = EmbeddedData.ReadDouble(28392);
            worksheet.Column(EmbeddedData.ReadInt32(28400)).Width = EmbeddedData.ReadDouble(28404);
            worksheet.Column(EmbeddedData.ReadInt32(28412)).Width = EmbeddedData.ReadDouble(28416);
            worksheet.Column(EmbeddedData.ReadInt32(28424)).Width = EmbeddedData.ReadDouble(28428);
            worksheet.Column(EmbeddedData.ReadInt32(28436)).Style.Numberformat.Format = StringPool.ReadPackedString(20902);
            worksheet.Column(EmbeddedData.ReadInt32(28440)).Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28444);
            worksheet.Column(EmbeddedData.ReadInt32(28448)).Width = EmbeddedData.ReadDouble(28452);
            worksheet.Column(EmbeddedData.ReadInt32(28460)).Style.Numberformat.Format = StringPool.ReadPackedString(20902);
            worksheet.Column(EmbeddedData.ReadInt32(28464)).Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28468);
            worksheet.Column(EmbeddedData.ReadInt32(28472)).Width = EmbeddedData.ReadDouble(28476);
            worksheet.Column(EmbeddedData.ReadInt32(28484)).Width = EmbeddedData.ReadDouble(28488);
            worksheet.Column(EmbeddedData.ReadInt32(28496)).Style.Numberformat.Format = StringPool.ReadPackedString(20902);
            worksheet.Column(EmbeddedData.ReadInt32(28500)).Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28504);
            worksheet.Column(EmbeddedData.ReadInt32(28508)).Width = EmbeddedData.ReadDouble(28512);
        }

        /// <summary>
        /// Applies the bottom border, the shared number format, a horizontal alignment and bold to
        /// one cell. The default border casts 0, which in EPPlus's ExcelBorderStyle is None.
        /// </summary>
        protected void SetSumStyle(ExcelRange excelRange, ExcelBorderStyle bottomStyle = (ExcelBorderStyle)0)
        {
            excelRange.Style.Border.Bottom.Style = bottomStyle;
            excelRange.Style.Numberformat.Format = StringPool.ReadPackedString(20902);
            excelRange.Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28520);
            excelRange.Style.Font.Bold = EmbeddedData.ReadInt32(28524) != 0;
        }

        /// <summary>
        /// Writes three formulas from one pooled template into the row at CurrentRow, each over a
        /// column range from firstRow to lastRow, with a horizontal line drawn first. It must be
        /// called while CurrentRow is still the sum item's row, before the cursor advances.
        /// </summary>
        private void AddSubtotals(ExcelWorksheet worksheet, int firstRow, int lastRow, ExcelBorderStyle bottomStyle = (ExcelBorderStyle)0)
        {
            this.DrawHorizantalLine(worksheet, CurrentRow, EmbeddedData.ReadInt32(28528), EmbeddedData.ReadInt32(28532) != 0);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28536)].Formula = string.Format(StringPool.ReadPackedString(99807), new ExcelAddress(firstRow, EmbeddedData.ReadInt32(28540), lastRow, EmbeddedData.ReadInt32(28544)).Address);
            this.SetSumStyle(worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28548)], bottomStyle);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28552)].Formula = string.Format(StringPool.ReadPackedString(99807), new ExcelAddress(firstRow, EmbeddedData.ReadInt32(28556), lastRow, EmbeddedData.ReadInt32(28560)).Address);
            this.SetSumStyle(worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28564)], bottomStyle);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28568)].Formula = string.Format(StringPool.ReadPackedString(99807), new ExcelAddress(firstRow, EmbeddedData.ReadInt32(28572), lastRow, EmbeddedData.ReadInt32(28576)).Address);
            this.SetSumStyle(worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28580)], bottomStyle);
        }

        /// <summary>
        /// Writes two header rows and advances CurrentRow past them, so the item loop starts below
        /// the header. The first row holds the report date with a date format, the current
        /// mandant's name from ProgramContext, and a pooled label. The second row holds the Windows
        /// user name in three cells.
        /// </summary>
        private void AddTableHeader(ExcelWorksheet worksheet)
        {
            this.DrawHorizantalLine(worksheet, CurrentRow, EmbeddedData.ReadInt32(28584), EmbeddedData.ReadInt32(28588) != 0);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28592)].Value = Report.Stichtag;
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28596)].Style.Numberformat.Format = StringPool.ReadPackedString(99403);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28600)].Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28604);
            // The name is read from the current program context at build time, not from the report
            // itself, so it reflects whichever mandant is current when the sheet is built.
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28608)].Value = ProgramContext.GetCurrentContext().CurrentMandant.MandantName;
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28612)].Style.Numberformat.Format = StringPool.ReadPackedString(99422);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28616)].Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28620);
            worksheet.Row(CurrentRow).Style.Font.Bold = EmbeddedData.ReadInt32(28624) != 0;
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28628)].Value = StringPool.ReadPackedString(99826);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28632)].Style.Numberformat.Format = StringPool.ReadPackedString(99422);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28636)].Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28640);
            // The cursor moves between the two header rows so that bold and the number formats are
            // applied to each row separately.
            CurrentRow += EmbeddedData.ReadInt32(28644);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28648)].Value = Environment.UserName;
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28652)].Style.Numberformat.Format = StringPool.ReadPackedString(99403);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28656)].Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28660);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28664)].Value = Environment.UserName;
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28668)].Style.Numberformat.Format = StringPool.ReadPackedString(99422);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28672)].Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28676);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28680)].Value = Environment.UserName;
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28684)].Style.Numberformat.Format = StringPool.ReadPackedString(99403);
            worksheet.Cells[CurrentRow, EmbeddedData.ReadInt32(28688)].Style.HorizontalAlignment = (ExcelHorizontalAlignment)EmbeddedData.ReadInt32(28692);
            worksheet.Row(CurrentRow).Style.Font.Bold = EmbeddedData.ReadInt32(28696) != 0;
            // The line is drawn relative to the second header row before the final advance, so it
            // sits at a fixed offset from that row.
            this.DrawHorizantalLine(worksheet, CurrentRow + EmbeddedData.ReadInt32(28700), EmbeddedData.ReadInt32(28704), EmbeddedData.ReadInt32(28708) != 0);
            CurrentRow += EmbeddedData.ReadInt32(28712);
        }
    }
}
