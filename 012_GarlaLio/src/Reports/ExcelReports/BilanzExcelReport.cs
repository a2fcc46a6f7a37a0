/*
 * Builds a balance-sheet worksheet from Report.ReportItems as two blocks placed side by side. A
 * named root item opens a block: the first starts at column 1, and the second restarts at row 4
 * ten columns further right, so both blocks share row numbers. Each non-root item writes its
 * number, a merged and wrapped name cell whose row height grows to fit, and its current-year and
 * previous-year values, with rules chosen from its level and sum type. Every helper reads and
 * advances the shared row counter LineNumberStart, which is the base class's CurrentRow, so the
 * calls must run in item order. Root items of sum type 3 are remembered and, after the loop,
 * written as double-underlined totals on one common row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holders;
using ReportGenerator.ReportModels;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace GarlaLio.Reports.ExcelReports
{
    /// <summary>
    /// Column layout relative to a block's offset: columns 1-3 hold level numbers, 4 the name, 5
    /// and 6 current-year values, 7 a spacer and 8 the previous-year value; columns 9 and 10
    /// separate the blocks.
    /// </summary>
    public class BilanzExcelReport : ExcelReportBase
    {
        private const int StrukturLevelCount = 30;
        private const int PrintOutDateMoveDown = 28;
        private const int CsvExportColMoveDown = 26;
        protected const double SpacerColumnWidth = 0.5;
        protected const int ValueColumnWidth = 12;
        private const int PageHeaderLeftCompressFactor = 8;
        private const string CurrencyNumberFormat = "#,##0.00";
        private const int NumSpacerColumn = 2;
        private const int FirstPartBilanzStarColumn = 24;
        private const int MoveIndent = 4;

        /// <summary>
        /// Alias of the base class's CurrentRow, so the base and this class share one row position;
        /// every cell write here targets this row, and the helpers advance it.
        /// </summary>
        private int LineNumberStart { get => CurrentRow; set => CurrentRow = value; }

        /// <summary>
        /// Maps a row index to the tallest text height measured for that row so far; both blocks
        /// write to the same row numbers, so the cache keeps the taller of the two.
        /// </summary>
        private Dictionary<int, double> valueCache = new Dictionary<int, double>();

        /// <summary>
        /// Offset of the first current-year value column within a block; with block offset 0 this
        /// is column 5, with offset 10 it is column 15.
        /// </summary>
        private int firstRowStartValue = 5;
        /// <summary>
        /// Offset of the previous-year value column; column 8 in the first block and 18 in the
        /// second.
        /// </summary>
        private int secondRowStartValue = 8;

        /// <summary>
        /// Root items of sum type 3 with the row and block offset where they appeared; read after
        /// the item loop to write the final totals.
        /// </summary>
        private List<TotalSum> aktivPositions = new List<TotalSum>();


        public override string ReportFilename => LocaleKeys.BILANZ_VARIABLE_REPORT;

        public override string ReportName => LocaleKeys.TROPHAEE_BUILD_BILANZ;

        protected override void AddPageHeader(ExcelWorksheet worksheet)
        {
            base.AddPageHeader(worksheet);

            // After the base header, the date label and the report's Stichtag go into row 2,
            // column 21, formatted with a pool string.
            ExcelRange printOutTimeHeaderCell = worksheet.Cells[2, 21];
            string printOutTimeHeaderText = LocaleKeys.DATE;
            DateTime printOutTime = Report.Stichtag;
            printOutTimeHeaderCell.Value = printOutTimeHeaderText + printOutTime.ToString(StringPool.ReadPackedString(99277));
        }

        protected override void AddPrintPageHeader(ExcelWorksheet worksheet)
        {
            // Odd and even pages get the same right-aligned print header, composed from pool
            // strings.
            worksheet.HeaderFooter.OddHeader.RightAlignedText = StringPool.ReadPackedString(99304) + string.Format(StringPool.ReadPackedString(99357), StringPool.ReadPackedString(99398));
            worksheet.HeaderFooter.EvenHeader.RightAlignedText = StringPool.ReadPackedString(99304) + string.Format(StringPool.ReadPackedString(99357), StringPool.ReadPackedString(99398));
        }

        protected override void CreateExcelReport(ExcelWorksheet worksheet)
        {
            // Rows 1 to 3 are left for the page header; the first block starts at row 4, and the
            // second block resets to it.
            LineNumberStart = 4;

            // spacerColumnIndex is the column offset of the current block (0 or 10);
            // sectionColumnIndex counts the named root items seen so far.
            int spacerColumnIndex = 0;
            int sectionColumnIndex = 0;
            worksheet.PrinterSettings.Orientation = eOrientation.Landscape;
            worksheet.PrinterSettings.TopMargin = 0.5m;
            worksheet.PrinterSettings.BottomMargin = 0.5m;
            worksheet.PrinterSettings.LeftMargin = 0.4m;
            worksheet.PrinterSettings.RightMargin = 0.4m;
            worksheet.PrinterSettings.HeaderMargin = 0.3m;

            for (int i = 0; i < Report.ReportItems.Count; i++)
            {
                ReportItem currentBilanzDescription = Report.ReportItems[i];
                // Null for the first item; it is only read for sum lines, to compare them with the
                // line above.
                ReportItem previousBilanzDescription = (i > 0) ? Report.ReportItems[i - 1] : null;

                if (currentBilanzDescription.IsRoot)
                {
                    // Draws the divider border in column 10 on this row before any content is
                    // written.
                    AddBilanzSpacerRow(worksheet);

                    // The row is recorded before the name advances it, so the total later lands on
                    // this row or on a lower recorded one.
                    if (currentBilanzDescription.SumType == 3)
                    {
                        this.aktivPositions.Add(new TotalSum { Line = LineNumberStart, sectionColIndex = spacerColumnIndex, ReportItem = currentBilanzDescription });
                    }

                    if (!string.IsNullOrEmpty(currentBilanzDescription.Name))
                    {
                        // The first named root keeps offset 0 and sets the widths of columns 1 to
                        // 10. The second moves to offset 8 + 2 = 10 and restarts at row 4, so the
                        // blocks sit side by side. A third named root takes neither branch and
                        // continues in the second block below its current row.
                        if (sectionColumnIndex == 0)
                        {
                            this.customColumnWidth(worksheet, spacerColumnIndex);
                        }
                        else if (sectionColumnIndex == 1)
                        {
                            spacerColumnIndex = this.secondRowStartValue + NumSpacerColumn;
                            LineNumberStart = 4;
                            this.customColumnWidth(worksheet, spacerColumnIndex);
                        }

                        // The name goes into the block's first column, and the row is set to 12 pt
                        // bold. AddHeaderValues then adds two more rows, so LineNumberStart ends
                        // three rows lower.
                        worksheet.Cells[LineNumberStart, 1 + spacerColumnIndex].Value = currentBilanzDescription.Name;
                        worksheet.Row(LineNumberStart).Style.Font.Size = 12;
                        worksheet.Row(LineNumberStart).Style.Font.Bold = true;
                        LineNumberStart += 1;
                        AddHeaderValues(worksheet, spacerColumnIndex);
                        sectionColumnIndex += 1;
                    }
                }
                else
                {
                    // The number goes into the column given by Level. For example, Level 2 in the
                    // second block writes to column 12, and the name is merged across columns 13
                    // through 14.
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + spacerColumnIndex].Style.Font.Size = 10;
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + spacerColumnIndex].Value = currentBilanzDescription.Number;
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + spacerColumnIndex].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex, LineNumberStart, 4 + spacerColumnIndex].Merge = true;
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex, LineNumberStart, 4 + spacerColumnIndex].Style.WrapText = true;

                    // Width available for the wrapped name, used to size the row height. For
                    // example, Level 1 in block 0 spans columns 2 to 4, giving 3 + 3 + 40 = 46.
                    double lengthOfString = CalculateColumnWidth(worksheet, currentBilanzDescription.Level + 1 + spacerColumnIndex, 4 + spacerColumnIndex);
                    AddValueToCell(worksheet, currentBilanzDescription, lengthOfString);

                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Style.Font.Size = 10;
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Value = currentBilanzDescription.Name;
                    worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Style.WrapText = true;

                    // Comment lines get an italic name and no value cells, then move on one row.
                    if (currentBilanzDescription.IsComment)
                    {
                        worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Style.Font.Italic = true;
                        worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Value = currentBilanzDescription.Name;
                        worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Style.Font.Size = 10;
                        worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
                        worksheet.Cells[LineNumberStart, currentBilanzDescription.Level + 1 + spacerColumnIndex].Style.WrapText = true;
                        LineNumberStart += 1;
                    }
                    else
                    {
                        ExcelBorderStyle emptyCellTopBorder = ExcelBorderStyle.None;
                        ExcelBorderStyle emptyCellBottomBorder = ExcelBorderStyle.None;
                        ExcelBorderStyle firstTopBorder = ExcelBorderStyle.None;
                        ExcelBorderStyle firstBottomBorder = ExcelBorderStyle.None;
                        ExcelBorderStyle secondTopBorder = ExcelBorderStyle.None;
                        ExcelBorderStyle secondBottomBorder = ExcelBorderStyle.None;
                        bool boldFont = false;
                        bool colorDown = false;

                        // Level 1 lines are bold in the number and name columns; boldFont carries
                        // this to the value cells.
                        if (currentBilanzDescription.Level == 1)
                        {
                            worksheet.Cells[LineNumberStart, 1 + spacerColumnIndex, LineNumberStart, this.firstRowStartValue - 1 + spacerColumnIndex].Style.Font.Bold = true;
                            boldFont = true;
                        }

                        // When two sum lines of the same level and type follow each other, the
                        // second one gets a rule over an empty cell and over the prior-year value
                        // instead of over its current value. For the first of such a pair, the
                        // rule sits directly over both values. Lines that are not marked as sum
                        // get no rule.
                        if (currentBilanzDescription.IsSum)
                        {
                            // Example with two level-2 lines of sum type 2 in a row. The first
                            // writes its current value to column 6, because sum type 2 shifts it
                            // one to the right, with a thin top rule; its previous-year value goes
                            // to column 8 with a thin top rule. The second gets no rule on column
                            // 6; instead colorDown writes an empty cell in column 5 with a thin
                            // top rule, plus the rule on column 8.
                            if (currentBilanzDescription.Level == 2 && currentBilanzDescription.SumType == 2)
                            {
                                if (previousBilanzDescription.Level == 2 && previousBilanzDescription.SumType == 2)
                                {
                                    emptyCellTopBorder = ExcelBorderStyle.Thin;
                                    secondTopBorder = ExcelBorderStyle.Thin;
                                    colorDown = true;
                                }
                                else
                                {
                                    firstTopBorder = ExcelBorderStyle.Thin;
                                    secondTopBorder = ExcelBorderStyle.Thin;
                                }
                            }
                            else if (currentBilanzDescription.Level == 3 && currentBilanzDescription.SumType == 1)
                            {
                                if (previousBilanzDescription.Level == 3 && previousBilanzDescription.SumType == 1)
                                {
                                    emptyCellTopBorder = ExcelBorderStyle.Thin;
                                    secondTopBorder = ExcelBorderStyle.Thin;
                                    colorDown = true;
                                }
                                else
                                {
                                    firstTopBorder = ExcelBorderStyle.Thin;
                                    secondTopBorder = ExcelBorderStyle.Thin;
                                }
                            }
                        }

                        // Writes the value cells with the borders chosen above; the divider and
                        // the row advance follow only for value lines.
                        AddEmptyBilanzCell(worksheet, spacerColumnIndex, currentBilanzDescription, emptyCellTopBorder, emptyCellBottomBorder, firstTopBorder, firstBottomBorder, secondTopBorder, secondBottomBorder, boldFont, colorDown);
                        AddBilanzSpacerRow(worksheet);
                        LineNumberStart += 1;
                    }
                }
            }

            // All totals go onto the largest recorded row number, so both blocks' totals line up;
            // Max requires at least one root item of sum type 3.
            LineNumberStart = this.aktivPositions.Max(position => position.Line);

            foreach (TotalSum position in this.aktivPositions)
            {
                spacerColumnIndex = position.sectionColIndex;
                ReportItem totalItem = position.ReportItem;
                // Empty text leaves the block's first column unfilled but still gives it a thin
                // top and double bottom border.
                AddBilanzText(worksheet, LineNumberStart, 1 + spacerColumnIndex, string.Empty, ExcelBorderStyle.Thin, ExcelBorderStyle.Double, LocaleKeys.PRINT_BILANZ_EURO, ExcelHorizontalAlignment.Right, true);
                // The total's values get a thin top rule, a double bottom rule and bold type; for
                // sum type 3 the current value lands in column 5 of the block.
                AddEmptyBilanzCell(worksheet, spacerColumnIndex, totalItem, ExcelBorderStyle.None, ExcelBorderStyle.None, ExcelBorderStyle.Thin, ExcelBorderStyle.Double, ExcelBorderStyle.Thin, ExcelBorderStyle.Double, true, false);
            }
        }
        private void AddBilanzSpacerRow(ExcelWorksheet worksheet)
        {
            // The column is 10 whatever the block, so a thin left border there draws the vertical
            // divider between the two blocks on each row this is called for.
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + NumSpacerColumn].Style.Border.Left.Style = ExcelBorderStyle.Thin;
        }
        /// <summary>
        /// Sums the widths of columns startColumn through endColumn. If start is past end, it
        /// returns only endColumn's width; for example, (5, 4) gives column 4's width of 40 once
        /// customColumnWidth has run.
        /// </summary>
        private double CalculateColumnWidth(ExcelWorksheet worksheet, int startColumn, int endColumn)
        {
            double lengthOfString = 0;

            if (startColumn <= endColumn)
            {
                for (int i = startColumn; i <= endColumn; i++)
                {
                    lengthOfString += worksheet.Column(i).Width;
                }
            }
            else
            {
                lengthOfString = worksheet.Column(endColumn).Width;
            }

            return lengthOfString;
        }

        /// <summary>
        /// Writes one item's value cells on the current row. Sum type 2 moves the current-year
        /// value from column 5 to 6 of the block, and the previous-year value always goes to column
        /// 8. A null value writes no cell, so that cell's borders are not set either. With
        /// colorDown, an empty cell in column 5 gets the empty-cell borders; when the current value
        /// also goes to column 5, that later write sets the cell's borders again.
        /// </summary>
        private void AddEmptyBilanzCell(ExcelWorksheet worksheet, int spacerColumnIndex, ReportItem report, ExcelBorderStyle emptyCellTopBorder = ExcelBorderStyle.None, ExcelBorderStyle emptyCellBottomBorder = ExcelBorderStyle.None, ExcelBorderStyle firstTopBorder = ExcelBorderStyle.None, ExcelBorderStyle firstBottomBorder = ExcelBorderStyle.None, ExcelBorderStyle secondTopBorder = ExcelBorderStyle.None, ExcelBorderStyle secondBottomBorder = ExcelBorderStyle.None, bool boldFont = false, bool colorDown = false)
        {
            int valueColumnOffset = 0;

            if (report.SumType == 2)
            {
                valueColumnOffset = 1;
            }

            if (colorDown)
            {
                AddBilanzText(worksheet, LineNumberStart, this.firstRowStartValue + spacerColumnIndex, string.Empty, emptyCellTopBorder, emptyCellBottomBorder, LocaleKeys.PRINT_BILANZ_EURO, ExcelHorizontalAlignment.Right, boldFont);
            }

            double? sum = report.CurrentYearValue;
            double value;

            if (sum.HasValue)
            {
                value = report.CurrentYearValue.Value;
                // The number passes through ToString and is parsed back in AddBilanzText; if
                // parsing fails, only the borders and styles are set.
                AddBilanzText(worksheet, LineNumberStart, this.firstRowStartValue + valueColumnOffset + spacerColumnIndex, value.ToString(), firstTopBorder, firstBottomBorder, LocaleKeys.PRINT_BILANZ_EURO, ExcelHorizontalAlignment.Right, boldFont);
            }

            sum = report.PreviousYearValue;

            if (sum.HasValue)
            {
                value = report.PreviousYearValue.Value;
                AddBilanzText(worksheet, LineNumberStart, this.secondRowStartValue + spacerColumnIndex, value.ToString(), secondTopBorder, secondBottomBorder, LocaleKeys.PRINT_BILANZ_EURO, ExcelHorizontalAlignment.Right, boldFont);
            }
        }

        /// <summary>
        /// Writes one styled cell. Text that parses as a double is stored as a number with
        /// number_format, while empty or unparsable text leaves the value untouched.
        /// topDottedBorder sets the top edge, topBorder the bottom edge, and verticalAlignment the
        /// horizontal alignment. Borders, alignment, bold and the 10 pt size are set in every case.
        /// </summary>
        private void AddBilanzText(ExcelWorksheet worksheet, int cellsRow, int cellsColumn, string text, ExcelBorderStyle topDottedBorder = ExcelBorderStyle.None, ExcelBorderStyle topBorder = ExcelBorderStyle.None, string number_format = CurrencyNumberFormat, ExcelHorizontalAlignment verticalAlignment = ExcelHorizontalAlignment.Right, bool boldFont = false)
        {
            double value;

            if (!string.IsNullOrEmpty(text))
            {

                if (double.TryParse(text, out value))
                {
                    worksheet.Cells[cellsRow, cellsColumn].Value = value;
                    worksheet.Cells[cellsRow, cellsColumn].Style.Numberformat.Format = number_format;

                }
            }

            worksheet.Cells[cellsRow, cellsColumn].Style.Border.Top.Style = topDottedBorder;
            worksheet.Cells[cellsRow, cellsColumn].Style.Border.Bottom.Style = topBorder;

            worksheet.Cells[cellsRow, cellsColumn].Style.HorizontalAlignment = verticalAlignment;
            worksheet.Cells[cellsRow, cellsColumn].Style.Font.Bold = boldFont;
            worksheet.Cells[cellsRow, cellsColumn].Style.Font.Size = 10;

        }
        /// <summary>
        /// Sets up one block at offset sectionColIndex. It creates three 3-wide level columns and a
        /// 40-wide name column. Value columns 5, 6 and 8 get ValueColumnWidth with right-aligned
        /// euro format, and column 7 becomes a narrow spacer.
        /// </summary>
        protected void customColumnWidth(ExcelWorksheet worksheet, int sectionColIndex)
        {
            worksheet.Column(1 + sectionColIndex).Width = 3;
            worksheet.Column(2 + sectionColIndex).Width = 3;
            worksheet.Column(3 + sectionColIndex).Width = 3;
            worksheet.Column(4 + sectionColIndex).Width = 40;

            worksheet.Column(this.firstRowStartValue + sectionColIndex).Width = ValueColumnWidth;
            worksheet.Column(this.firstRowStartValue + sectionColIndex).Style.Numberformat.Format = LocaleKeys.PRINT_BILANZ_EURO;
            worksheet.Column(this.firstRowStartValue + sectionColIndex).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            worksheet.Column(this.firstRowStartValue + 1 + sectionColIndex).Width = ValueColumnWidth;
            worksheet.Column(this.firstRowStartValue + 1 + sectionColIndex).Style.Numberformat.Format = LocaleKeys.PRINT_BILANZ_EURO;
            worksheet.Column(this.firstRowStartValue + 1 + sectionColIndex).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            worksheet.Column(this.firstRowStartValue + 2 + sectionColIndex).Width = SpacerColumnWidth;

            worksheet.Column(this.secondRowStartValue + sectionColIndex).Width = ValueColumnWidth;
            worksheet.Column(this.secondRowStartValue + sectionColIndex).Style.Numberformat.Format = LocaleKeys.PRINT_BILANZ_EURO;
            worksheet.Column(this.secondRowStartValue + sectionColIndex).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            // These two ignore the offset, so both calls set columns 9 and 10, the gap between the
            // blocks.
            worksheet.Column(this.secondRowStartValue + 1).Width = SpacerColumnWidth;
            worksheet.Column(this.secondRowStartValue + 2).Width = SpacerColumnWidth;
        }

        /// <summary>
        /// Measures the wrapped name's height in the given width, rounded to a whole number, using
        /// column 1's font. It only ever raises the row height: a row seen before keeps its height
        /// unless the new text needs more. For example, a name needing 30 in the first block and 15
        /// in the second on the same row leaves the row at 30.
        /// </summary>
        private void AddValueToCell(ExcelWorksheet worksheet, ReportItem report, double lengthOfString)
        {
            double rowHeight = MeasureTextHeight(report.Name, worksheet.Column(1).Style.Font, Convert.ToInt32(lengthOfString));
            bool setRowHeight = false;

            if (this.valueCache.ContainsKey(LineNumberStart))
            {
                if (rowHeight > this.valueCache[LineNumberStart])
                {
                    setRowHeight = true;
                }
            }
            else
            {
                setRowHeight = true;
            }

            if (setRowHeight)
            {
                worksheet.Row(LineNumberStart).Height = rowHeight;
                this.valueCache[LineNumberStart] = rowHeight;
            }
        }

        /// <summary>
        /// Writes two bold header rows above a block's values and advances LineNumberStart by two.
        /// The first row holds the report's Stichtag over column 6 and the previous closing's
        /// Stichtag over column 8, leaving column 5 empty. The second row puts the currency over
        /// columns 5, 6 and 8 with a thin bottom rule.
        /// </summary>
        private void AddHeaderValues(ExcelWorksheet worksheet, int column)
        {
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Value = string.Empty;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Style.Font.Size = 10;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Style.Numberformat.Format = StringPool.ReadPackedString(99403);
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Style.Font.Size = 10;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Value = Report.Stichtag;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Style.Numberformat.Format = StringPool.ReadPackedString(99403);
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Style.Font.Size = 10;
            // If there is no previous closing, the null-conditional yields null and the cell gets
            // no date.
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Value = WpSingleton.Instance.GetPreviousJahresabschluss()?.Stichtag;
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Style.Numberformat.Format = StringPool.ReadPackedString(99422);
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            worksheet.Row(LineNumberStart).Style.Font.Bold = true;
            // Each header row also gets the divider border in column 10.
            AddBilanzSpacerRow(worksheet);
            LineNumberStart += 1;

            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Style.Font.Size = 10;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Value = WpSingleton.Instance.Currency;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Style.Numberformat.Format = StringPool.ReadPackedString(99403);
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + column].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Style.Font.Size = 10;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Value = WpSingleton.Instance.Currency;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Style.Numberformat.Format = StringPool.ReadPackedString(99403);
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[LineNumberStart, this.firstRowStartValue + 1 + column].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Style.Font.Size = 10;
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Value = WpSingleton.Instance.Currency;
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Style.Numberformat.Format = StringPool.ReadPackedString(99422);
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[LineNumberStart, this.secondRowStartValue + column].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

            worksheet.Row(LineNumberStart).Style.Font.Bold = true;
            AddBilanzSpacerRow(worksheet);
            LineNumberStart += 1;
        }
    }
}
