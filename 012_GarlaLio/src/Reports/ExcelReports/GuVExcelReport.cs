/*
 * Writes a list of report items into an Excel worksheet. Each item becomes an indented, numbered
 * label with its current-year and previous-year values in right-aligned columns, or becomes a
 * two-row column header if it is a separator. The overridden members supply the title and period
 * header, the print header, the column widths and the body rows. Every row writer reads the shared
 * CurrentExcelRow cursor, writes at that row and then advances it. The report's key date sets both
 * the header period and the year shown in each column header.
 */
using System;
using System.Linq;
using System.Windows;
using OfficeOpenXml;
using ReportGenerator.ReportModels;
using System.Diagnostics.CodeAnalysis;
using OfficeOpenXml.Style;

namespace GarlaLio.Reports.ExcelReports
{
  /// <summary>
  /// Label cells run from the column after an item's Level up to column 35. Values go to columns
  /// 36–38, and column 39 is a narrow spacer.
  /// </summary>
  public class GuVExcelReport : ExcelReportBase
  {
    const int SummaryTotalColumnNumber = 4;
    const int SummaryRevenueColumnNumber = 7;
    const int SummaryCapexColumnNumber = 10;
    /// <summary>
    /// This is the last value column (38), and the whole-row font size in CreateExcelReport stops
    /// at it.
    /// </summary>
    const int DetailToColumnNumber = 38;
    /// <summary>
    /// This is the last column of the merged label area. Every value-column position is written as
    /// an offset from it: +1, +2 and +3 are columns 36, 37 and 38.
    /// </summary>
    const int SummaryToColumnNumber = 35;

    const string ValueFormat = "#,##0.00";
    const int SummaryFromColumnNumber = 3;
    const int DetailFromColumnNumber = 35;
    const int DetailTotalColumnNumber = 40;
    /// <summary>
    /// Serves as the width of spacer column 39 and as the starting width that LoopToColumn adds the
    /// merged column widths to.
    /// </summary>
    protected const double SpacerColumnWidth = 0.5;
    const int FontSize = 8;
    const int IndentColumnWidth = 5;
    const int PageHeaderRow = 2;
    /// <summary>
    /// This is an index into Report.ReportItems, not a worksheet row.
    /// </summary>
    const int FirstExcelDataRowIndex = 0;

    /// <summary>
    /// Aliases the base class's CurrentRow. It is the single write cursor, and every row-writing
    /// method advances it after it fills a row.
    /// </summary>
    private int CurrentExcelRow { get => CurrentRow; set => CurrentRow = value; }


    #region Constructor

    public GuVExcelReport()
    {
    }

    #endregion

    #region Overridable Members

    #region Properties

    public override string ReportFilename => RpSoftRes.GuV_ExportFilename;

    public override string ReportName => RpSoftRes.GuV_OutputFilename;

    #endregion

    #region Methods

    /// <summary>
    /// Row 2 gets the bold 12-point report name and row 3 the period text. The period starts the
    /// day after the key date one year earlier and ends on the key date, so it covers exactly one
    /// year.
    /// </summary>
    protected override void AddPageHeader(ExcelWorksheet worksheet)
    {
      base.AddPageHeader(worksheet);
      DateTime revFrom, last;
      DateTime revTo = Report.Stichtag;
      revTo = revTo.AddYears(-1);
      revFrom = revTo.AddDays(1);
      last = Report.Stichtag;

      worksheet.Row(PageHeaderRow).Style.Font.Size = 12;
      worksheet.Row(PageHeaderRow).Style.Font.Bold = true;
      worksheet.Cells[PageHeaderRow, 1].Value = ReportName;
      worksheet.Cells[PageHeaderRow + 1, 1].Value = RpSoftRes.PageHeaderPeriod
                                                    + revFrom.ToString("d")
                                                    + RpSoftRes.PageHeaderTo
                                                    + last.ToString("d");
    }

    protected override void AddPrintPageHeader(ExcelWorksheet worksheet)
    {
      // Sets the same resource text as the right-aligned header of both odd and even printed
      // pages.
      worksheet.HeaderFooter.OddHeader.RightAlignedText = RpSoftRes.ExcelReportPageOfPages;
      worksheet.HeaderFooter.EvenHeader.RightAlignedText = RpSoftRes.ExcelReportPageOfPages;
    }

    /// <summary>
    /// Walks Report.ReportItems in order and emits one row per plain or comment item and two rows
    /// per separator. It then formats the row after the last item.
    /// </summary>
    protected override void CreateExcelReport(ExcelWorksheet worksheet)
    {
      // Sheet output starts below the page header (title and period rows).
      CurrentExcelRow = PageHeaderRow + 2;
      worksheet.PrinterSettings.Orientation = eOrientation.Portrait;
      worksheet.PrinterSettings.LeftMargin = 0.19M;

      // Enumerable.Last throws on an empty sequence, so ReportItems must hold at least one item.
      // Its last item is treated as the total row.
      var totalRow = Report.ReportItems.Last();

      for (var rowIndex = FirstExcelDataRowIndex; rowIndex < Report.ReportItems.Count; rowIndex++)
      {
        var currentReportRow = Report.ReportItems[rowIndex];
        // For every item except the last, this takes the item that follows it in the list. The
        // last item, which is the total row, falls back to the current item itself, so indexing
        // never runs past the end.
        var prevReportRow = !ReferenceEquals(currentReportRow, totalRow) ? Report.ReportItems[rowIndex + 1] : currentReportRow;
        // This is the item before the current one. At index 0 there is none, so it falls back to
        // the current item itself. The ruling rule below depends on this value.
        var nextReportRow = (rowIndex > 0) ? Report.ReportItems[rowIndex - 1] : currentReportRow;

        if (currentReportRow.IsSeparator)
        {
          AddSeparatorRow(worksheet);
        }
        else
        {
          // Font size is set across all columns 1–38. Number format and right alignment apply only
          // to the three value columns 36–38.
          worksheet.Cells[CurrentExcelRow, 1, CurrentExcelRow, DetailToColumnNumber].Style.Font.Size = FontSize;
          worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1, CurrentExcelRow, DetailToColumnNumber].Style.Numberformat.Format = ValueFormat;
          worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1, CurrentExcelRow, DetailToColumnNumber].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
          // Level is used directly as a column index, so it must be at least 1. For example, Level
          // 2 puts the item number in column 2 and starts the merged label at column 3.
          worksheet.Cells[CurrentExcelRow, currentReportRow.Level].Value = currentReportRow.Number;
          worksheet.Cells[CurrentExcelRow, currentReportRow.Level].Style.Font.Size = FontSize;
          worksheet.Cells[CurrentExcelRow, currentReportRow.Level].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
          worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1, CurrentExcelRow, SummaryToColumnNumber].Merge = true;
          worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1, CurrentExcelRow, SummaryToColumnNumber].Style.WrapText = true;
          worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1, CurrentExcelRow, SummaryToColumnNumber].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
          // The merged label's width is the total width of columns Level+1 through 35 plus the 0.5
          // spacer. SetRowHeight uses it to size the row so the wrapped name fits.
          var labelWidth = LoopToColumn(worksheet, currentReportRow.Level + 1, SummaryToColumnNumber);
          SetRowHeight(worksheet, currentReportRow, labelWidth);

          // Comment items show only a bold wrapped label. Their value columns are left empty.
          if (currentReportRow.IsComment)
          {
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Style.Font.Bold = true;
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Value = currentReportRow.Name;
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Style.Font.Size = FontSize;
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Style.WrapText = true;
            CurrentExcelRow++;
          }
          else
          {
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Value = currentReportRow.Name;
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Style.Font.Size = FontSize;
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
            worksheet.Cells[CurrentExcelRow, currentReportRow.Level + 1].Style.WrapText = true;

            var shadeTop = OfficeOpenXml.Style.ExcelBorderStyle.None;
            var shadeBottom = OfficeOpenXml.Style.ExcelBorderStyle.None;
            var currentTop = OfficeOpenXml.Style.ExcelBorderStyle.None;
            var currentBottom = OfficeOpenXml.Style.ExcelBorderStyle.None;
            var previousTop = OfficeOpenXml.Style.ExcelBorderStyle.None;
            var previousBottom = OfficeOpenXml.Style.ExcelBorderStyle.None;
            var bold = false;
            var shadeAccountRow = false;
            // Only level-1 sum items outside manual grouping get borders. If the item before is
            // also level 1 with ManualGrouping 0, a thin top border is set on column 37 and the
            // previous-year cell. Otherwise the current and previous values get thin top borders
            // and the whole row turns bold. At index 0 the item before is the item itself, so a
            // level-1 sum there always takes the first branch.
            if (currentReportRow.IsSum &&
                currentReportRow.Level == 1 &&
                currentReportRow.ManualGrouping == 0)
            {
              if (nextReportRow.Level == 1 &&
                  nextReportRow.ManualGrouping == 0)
              {
                shadeTop = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                previousTop = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                shadeAccountRow = true;
              }
              else
              {
                currentTop = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                previousTop = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                worksheet.Cells[CurrentExcelRow, 1, CurrentExcelRow, DetailToColumnNumber].Style.Font.Bold = true;
                bold = true;
              }
            }
            // All other items reach this call with every border set to None and bold false. They
            // get plain right-aligned values.
            SetCellFormat(worksheet, SummaryToColumnNumber, currentReportRow, shadeTop, shadeBottom,
                currentTop, currentBottom, previousTop, previousBottom, bold, shadeAccountRow);
            CurrentExcelRow++;
          }
        }
      }
      // Columns 37 and 38 of the row after the last item get empty content, no borders, General
      // alignment and non-bold 8-point font. No value is written because the content is empty.
      SetCellValueWithBorder(worksheet, CurrentExcelRow, SummaryToColumnNumber + 2, string.Empty, OfficeOpenXml.Style.ExcelBorderStyle.None,
          OfficeOpenXml.Style.ExcelBorderStyle.None, ValueFormat,
          ExcelHorizontalAlignment.General, false);
      SetCellValueWithBorder(worksheet, CurrentExcelRow, SummaryToColumnNumber + 3, string.Empty, OfficeOpenXml.Style.ExcelBorderStyle.None,
          OfficeOpenXml.Style.ExcelBorderStyle.None, ValueFormat,
          ExcelHorizontalAlignment.General, false);
    }

    /// <summary>
    /// fromIndex is always 35 here. With offset 1 the current-year value lands in column 37; with
    /// ManualGrouping 1, offset drops to 0 and it lands in column 36. The previous-year value
    /// always goes to column 38. A null value writes nothing at all, not even a border.
    /// </summary>
    private void SetCellFormat(ExcelWorksheet worksheet, int fromIndex, ReportItem currentReportRow,
        OfficeOpenXml.Style.ExcelBorderStyle shadeTop = OfficeOpenXml.Style.ExcelBorderStyle.None,
        OfficeOpenXml.Style.ExcelBorderStyle shadeBottom = OfficeOpenXml.Style.ExcelBorderStyle.None,
        OfficeOpenXml.Style.ExcelBorderStyle currentTop = OfficeOpenXml.Style.ExcelBorderStyle.None,
        OfficeOpenXml.Style.ExcelBorderStyle currentBottom = OfficeOpenXml.Style.ExcelBorderStyle.None,
        OfficeOpenXml.Style.ExcelBorderStyle previousTop = OfficeOpenXml.Style.ExcelBorderStyle.None,
        OfficeOpenXml.Style.ExcelBorderStyle previousBottom = OfficeOpenXml.Style.ExcelBorderStyle.None,
        bool bold = false,
        bool shadeAccountRow = false)
    {
      var offset = 1;
      if (currentReportRow.ManualGrouping == 1)
      {
        offset = 0;
      }

      // The shading cell is column 37 with empty content, so it only receives border, alignment
      // and font. This call comes before the current-year value, which is written to the same
      // column when offset is 1.
      if (shadeAccountRow)
      {
        SetCellValueWithBorder(worksheet, CurrentExcelRow, 2 + fromIndex, string.Empty,
           shadeTop, shadeBottom, ValueFormat, ExcelHorizontalAlignment.Right, bold);
      }

      double? valueOrNull = currentReportRow.CurrentYearValue;
      double value;
      if (valueOrNull.HasValue)
      {
        value = currentReportRow.CurrentYearValue.Value;
        // The value passes through as text and is parsed back inside SetCellValueWithBorder. Both
        // the ToString call and TryParse use the current culture.
        SetCellValueWithBorder(worksheet, CurrentExcelRow, 1 + offset + fromIndex, value.ToString(),
           currentTop, currentBottom, ValueFormat, ExcelHorizontalAlignment.Right, bold);
      }

      valueOrNull = currentReportRow.PreviousYearValue;
      if (valueOrNull.HasValue)
      {
        value = currentReportRow.PreviousYearValue.Value;
        SetCellValueWithBorder(worksheet, CurrentExcelRow, 3 + fromIndex, value.ToString(),
           previousTop, previousBottom, ValueFormat, ExcelHorizontalAlignment.Right, bold);
      }
    }

    private void SetRowHeight(ExcelWorksheet worksheet, ReportItem reportItem, double columnWidth)
    {
      // The font is taken from column 3, not from the label cell itself. The width is truncated to
      // an int, for example 42.7 becomes 42, before MeasureTextHeight computes the height.
      var rowHeight = MeasureTextHeight(reportItem.Name, worksheet.Column(SummaryFromColumnNumber).Style.Font, (int)columnWidth);
      worksheet.Row(CurrentExcelRow).Height = rowHeight;
    }

    /// <summary>
    /// Sums the widths of columns fromColumn through toColumn, inclusive, on top of the 0.5 spacer.
    /// For example, columns 2 and 3 at width 5 each give 10.5. If fromColumn is past toColumn, it
    /// returns just toColumn's width, with no spacer added.
    /// </summary>
    private double LoopToColumn(ExcelWorksheet worksheet, int fromColumn, int toColumn)
    {
      double width = SpacerColumnWidth;
      if (fromColumn <= toColumn)
      {

        for (int i = fromColumn; i <= toColumn; i += 1)
        {
          width += worksheet.Column(i).Width;
        }
      }
      else
      {
        width = worksheet.Column(toColumn).Width;
      }
      return width;
    }

    private void SetCellValueWithBorder(ExcelWorksheet worksheet, int row, int column, string cellContent,
        OfficeOpenXml.Style.ExcelBorderStyle borderTop = OfficeOpenXml.Style.ExcelBorderStyle.None,
        OfficeOpenXml.Style.ExcelBorderStyle borderBottom = OfficeOpenXml.Style.ExcelBorderStyle.None,
        string numberFormat = ValueFormat,
        ExcelHorizontalAlignment horizontalAlignment = ExcelHorizontalAlignment.Right,
        bool bold = false)
    {
      // A value and number format are written only if the content is non-blank and parses as a
      // double. Otherwise the cell keeps whatever value it had.
      double doubleValue = default;
      if (!string.IsNullOrWhiteSpace(cellContent))
      {
        if (double.TryParse(cellContent, out doubleValue))
        {
          worksheet.Cells[row, column].Value = doubleValue;
          worksheet.Cells[row, column].Style.Numberformat.Format = numberFormat;
        }
      }
      // The borders, alignment, bold flag and 8-point font below are applied in every case,
      // including empty or unparseable content.
      worksheet.Cells[row, column].Style.Border.Top.Style = borderTop;
      worksheet.Cells[row, column].Style.Border.Bottom.Style = borderBottom;
      worksheet.Cells[row, column].Style.HorizontalAlignment = horizontalAlignment;
      worksheet.Cells[row, column].Style.Font.Bold = bold;
      worksheet.Cells[row, column].Style.Font.Size = FontSize;
    }

    #region Optional Members

    /// <summary>
    /// Sets columns 1–3 to the indent width and columns 36–38 to width 14 with the value format and
    /// right alignment. Column 39 gets the spacer width. Columns 4–35 keep their existing widths,
    /// and those widths feed into LoopToColumn.
    /// </summary>
    protected override void InitColumnWidths(ExcelWorksheet worksheet)
    {
      worksheet.Column(1).Width = IndentColumnWidth;
      worksheet.Column(2).Width = IndentColumnWidth;
      worksheet.Column(3).Width = IndentColumnWidth;
      worksheet.Column(SummaryToColumnNumber + 1).Width = 14;
      worksheet.Column(SummaryToColumnNumber + 1).Style.Numberformat.Format = ValueFormat;
      worksheet.Column(SummaryToColumnNumber + 1).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      worksheet.Column(SummaryToColumnNumber + 2).Width = 14;
      worksheet.Column(SummaryToColumnNumber + 2).Style.Numberformat.Format = ValueFormat;
      worksheet.Column(SummaryToColumnNumber + 2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      worksheet.Column(SummaryToColumnNumber + 3).Width = 14;
      worksheet.Column(SummaryToColumnNumber + 4).Width = SpacerColumnWidth;
      worksheet.Column(SummaryToColumnNumber + 3).Style.Numberformat.Format = ValueFormat;
      worksheet.Column(SummaryToColumnNumber + 3).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
    }

    /// <summary>
    /// Emits a two-row column header and advances the cursor by two. The first row holds the key
    /// date's year in column 37 and the previous-year label in column 38. The second row puts the
    /// currency over columns 36–38, each with a thin bottom border.
    /// </summary>
    private void AddSeparatorRow(ExcelWorksheet worksheet)
    {
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Value = string.Empty;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Style.Numberformat.Format = RpSoftRes.ExcelColumnHeaderFormat;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Style.Font.Size = FontSize;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Style.Font.Size = FontSize;
      // The year comes from Report.Stichtag, the same key date that sets the page-header period.
      var yearCell = worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2];
      var reportDate = Report.Stichtag;
      yearCell.Value = reportDate.Year;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Style.Numberformat.Format = RpSoftRes.ExcelYearFormat;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Style.Font.Size = FontSize;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Value = GarlaLio.Models.Entities.Jahresabschluss.DefaultPreviousYear;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Style.Numberformat.Format = RpSoftRes.ExcelPreviousYearColumnFormat;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      // Bolds the entire worksheet row, not just the three header cells.
      worksheet.Row(CurrentExcelRow).Style.Font.Bold = true;
      CurrentExcelRow++;

      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Style.Font.Size = FontSize;
      // All three columns show the same currency from the shared WpSingleton instance.
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Value = WpSingleton.Instance.Currency;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Style.Numberformat.Format = RpSoftRes.ExcelColumnHeaderFormat;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 1].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Style.Font.Size = FontSize;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Value = WpSingleton.Instance.Currency;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Style.Numberformat.Format = RpSoftRes.ExcelColumnHeaderFormat;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 2].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Style.Font.Size = FontSize;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Value = WpSingleton.Instance.Currency;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Style.Numberformat.Format = RpSoftRes.ExcelPreviousYearColumnFormat;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
      worksheet.Cells[CurrentExcelRow, SummaryToColumnNumber + 3].Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
      worksheet.Row(CurrentExcelRow).Style.Font.Bold = true;
      // Leaves the cursor on the first row after the two header rows, ready for the next report
      // item.
      CurrentExcelRow++;
    }

    #endregion

    #endregion

    #endregion
  }
}
