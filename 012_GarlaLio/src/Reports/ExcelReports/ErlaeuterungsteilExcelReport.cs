/*
 * Builds the explanatory-part workbook, with one worksheet for each root report item, showing
 * current and comparison values side by side in columns L and M. CreateExcelReport picks out the
 * sheet's slice of Report.ReportItems and sends each item, by Level, to a text, value or detail
 * writer. All writers share one row cursor: each writes at CellValuesRow and moves it on, and the
 * loop adds one more row after every item. A column header row is put in front of a run of detail
 * items whenever one follows an item of level 3 or lower. After the sheets are filled,
 * AddDocumentProperties sizes the columns.
 */
using OfficeOpenXml.Style;
using ReportGenerator.ReportModels;
using System;
using System.Linq;
using GarlaLio.Properties;

namespace GarlaLio.Reports.ExcelReports
{
    public class ErlaeuterungsteilExcelReport : ExcelReportBase
    {
        private const int HeaderRow = 3;

        /// <summary>
        /// Alias for the base class's CurrentRow, so every writer below and the base class move the
        /// same row cursor.
        /// </summary>
        private int CellValuesRow { get => CurrentRow; set => CurrentRow = value; }

        public ErlaeuterungsteilExcelReport()
        {
        }

        public override string ReportFilename
        {
            get { return Resources.ERLAEUTERUNGSFORMULAR_REPORT_FILENAME; }
        }

        public override string ReportName
        {
            get { return Resources.ERLAEUTERUNGSTEIL_REPORT_NAME; }
        }

        protected override void AddPageHeader(OfficeOpenXml.ExcelWorksheet worksheet)
        {
            var row = 3;
            // The title comes from the root item whose Name equals the sheet name. Its lines go in
            // rows 3 to 5, because the content starts at row 6.
            var reportType = Report.ReportItems
                .FirstOrDefault(x => x.IsRoot && x.Name == worksheet.Name);
            if (reportType != null)
            {
                if (!string.IsNullOrEmpty(reportType.Name))
                {
                    // A title such as "A\r\nB" gives "A" in row 3 and "B" in row 4. Empty pieces
                    // from a CR/LF pair are dropped, so they do not use up rows.
                    foreach (var label in reportType.Name.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        worksheet.Cells[row, 1].Value = label;
                        worksheet.Row(row).Style.Font.Size = 16;
                        worksheet.Row(row).Style.Font.Bold = true;
                        row = row + 1;
                    }
                }
            }
        }

        protected override void AddPrintPageHeader(OfficeOpenXml.ExcelWorksheet worksheet)
        {
            // Odd and even pages both get the same right-aligned header text, so it shows on every
            // printed page.
            worksheet.HeaderFooter.OddHeader.RightAlignedText = Resources.OFFICIAL_USE_ONLY;
            worksheet.HeaderFooter.EvenHeader.RightAlignedText = Resources.OFFICIAL_USE_ONLY;
        }

        #region Content

        /// <summary>
        /// Writes one bold heading row merged across A to M and moves to the next row. The loop's
        /// own increment then leaves one blank row after it.
        /// </summary>
        private void AddTextEntry(OfficeOpenXml.ExcelWorksheet worksheet, ReportGenerator.ReportModels.ReportItem reportItem)
        {
            // Text fett in Spalte 1 (A), über die Spalten A (1) bis M (13) zusammengefasst
            worksheet.Cells[CellValuesRow, 1].Value = reportItem.Name;
            worksheet.Cells[CellValuesRow, 1].Style.WrapText = true;
            worksheet.Cells[CellValuesRow, 1].Style.Font.Bold = true;
            worksheet.Cells[CellValuesRow, 1, CellValuesRow, 13].Merge = true;

            ++CellValuesRow;
        }

        /// <summary>
        /// Takes two rows and moves the cursor past both. The first row holds the bold current
        /// value in M, the second holds the comparison value in M with a thin rule above it. The
        /// name is merged over A to J on both rows.
        /// </summary>
        private void AddValueEntry(OfficeOpenXml.ExcelWorksheet worksheet, ReportGenerator.ReportModels.ReportItem reportItem)
        {
            // Erste Zeile: Text, Einheit und Wert
            worksheet.Cells[CellValuesRow, 1].Value = reportItem.Name;
            worksheet.Cells[CellValuesRow, 1].Style.WrapText = true;
            worksheet.Cells[CellValuesRow, 1].Style.Font.Bold = true;
            worksheet.Cells[CellValuesRow, 1].Style.VerticalAlignment = ExcelVerticalAlignment.Top;
            worksheet.Cells[CellValuesRow, 12].Value = Resources.ERLAEUTERUNGSTEIL_UNIT_TEXT;
            worksheet.Cells[CellValuesRow, 13].Value = reportItem.CurrentYearValue;
            worksheet.Cells[CellValuesRow, 13].Style.Font.Bold = true;
            worksheet.Cells[CellValuesRow, 13].Style.Numberformat.Format = Resources.ERLAEUTERUNGSTEIL_NUMBER_FORMAT;
            worksheet.Cells[CellValuesRow, 13].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            ++CellValuesRow;

            // Zweite Zeile: Beschriftung, Einheit und Vergleichswert
            var captionIndex = 0;
            // Only a sheet whose name matches the special name, ignoring case, uses caption 1. All
            // other sheets, including unnamed ones, use caption 0. ValueCaptions must therefore
            // hold at least two entries.
            if (!string.IsNullOrEmpty(worksheet.Name))
            {
                if (string.Equals(worksheet.Name, Resources.ERLAEUTERUNGSTEIL_SPECIAL_WORKSHEET_NAME, StringComparison.OrdinalIgnoreCase))
                {
                    captionIndex = 1;
                }
            }
            worksheet.Cells[CellValuesRow, 11].Value = Properties.Settings.Default.ValueCaptions[captionIndex];
            worksheet.Cells[CellValuesRow, 11].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CellValuesRow, 12].Value = Resources.ERLAEUTERUNGSTEIL_UNIT_TEXT;
            worksheet.Cells[CellValuesRow, 12].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            worksheet.Cells[CellValuesRow, 13].Value = reportItem.PreviousYearValue;
            worksheet.Cells[CellValuesRow, 13].Style.Numberformat.Format = Resources.ERLAEUTERUNGSTEIL_NUMBER_FORMAT;
            worksheet.Cells[CellValuesRow, 13].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CellValuesRow, 13].Style.Border.Top.Style = ExcelBorderStyle.Thin;

            // Text über beide Zeilen zusammengefasst
            worksheet.Cells[CellValuesRow - 1, 1, CellValuesRow, 10].Merge = true;

            ++CellValuesRow;
        }

        /// <summary>
        /// Writes the header over the value columns: the Stichtag date plus a suffix in L, and the
        /// comparison heading in M. The row height is doubled so both wrapped header cells have
        /// room for two lines.
        /// </summary>
        private void AddColumnHeaderRow(OfficeOpenXml.ExcelWorksheet worksheet)
        {
            var dateCell = worksheet.Cells[CellValuesRow, 12];
            var date = Report.Stichtag;
            dateCell.Value = string.Concat(date.ToString(Resources.ERLAEUTERUNGSTEIL_DATE_FORMAT), Resources.ERLAEUTERUNGSTEIL_DATE_HEADER_SUFFIX);
            worksheet.Cells[CellValuesRow, 12].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            worksheet.Cells[CellValuesRow, 12].Style.WrapText = true;
            worksheet.Cells[CellValuesRow, 12].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

            worksheet.Cells[CellValuesRow, 13].Value = Resources.ERLAEUTERUNGSTEIL_COMPARISON_HEADER;
            worksheet.Cells[CellValuesRow, 13].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            worksheet.Cells[CellValuesRow, 13].Style.WrapText = true;
            worksheet.Cells[CellValuesRow, 13].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

            worksheet.Row(CellValuesRow).Height = worksheet.Row(CellValuesRow).Height * 2;

            ++CellValuesRow;
        }

        /// <summary>
        /// Unlike the other writers, this one does not move the cursor for an ordinary row. The
        /// caller's increment alone moves it, so detail rows sit directly below each other.
        /// </summary>
        private void AddDetailEntry(OfficeOpenXml.ExcelWorksheet worksheet, ReportGenerator.ReportModels.ReportItem reportItem, ReportGenerator.ReportModels.ReportItem nextReportItem)
        {
            worksheet.Cells[CellValuesRow, 1].Value = reportItem.Name;
            // Items of level 5 and deeper are indented one step below their level-4 parent.
            if (reportItem.Level >= 5)
            {
                worksheet.Cells[CellValuesRow, 1].Style.Indent = 1;
            }
            worksheet.Cells[CellValuesRow, 1].Style.WrapText = true;

            // Wert und Vergleichswert
            worksheet.Cells[CellValuesRow, 12].Value = reportItem.CurrentYearValue;
            worksheet.Cells[CellValuesRow, 12].Style.Numberformat.Format = Resources.ERLAEUTERUNGSTEIL_NUMBER_FORMAT;
            worksheet.Cells[CellValuesRow, 12].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CellValuesRow, 13].Value = reportItem.PreviousYearValue;
            worksheet.Cells[CellValuesRow, 13].Style.Numberformat.Format = Resources.ERLAEUTERUNGSTEIL_NUMBER_FORMAT;
            worksheet.Cells[CellValuesRow, 13].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

            // Border setzen
            if (reportItem.IsSum)
            {
                // A total is the last one when no item follows in this sheet's slice, or when the
                // next item goes back to level 3 or lower. That last total gets a double bottom
                // rule.
                var isLastTotal = nextReportItem == null || nextReportItem.Level < 4;
                var borderStyle = ExcelBorderStyle.Thin;
                if (isLastTotal)
                {
                    borderStyle = ExcelBorderStyle.Double;
                }
                worksheet.Cells[CellValuesRow, 12].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheet.Cells[CellValuesRow, 12].Style.Border.Bottom.Style = borderStyle;
                worksheet.Cells[CellValuesRow, 13].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                worksheet.Cells[CellValuesRow, 13].Style.Border.Bottom.Style = borderStyle;
                // For a total that is not the last one, the extra increment here plus the caller's
                // increment leaves one blank row before the next detail block.
                if (!isLastTotal)
                {
                    ++CellValuesRow;
                }
            }
        }

        protected override void CreateExcelReport(OfficeOpenXml.ExcelWorksheet worksheet)
        {
            // Content starts at row 6, below the title rows from row 3 written by AddPageHeader.
            CellValuesRow = 6;
            // The sheet's items run from its own title item up to, but not including, the next
            // title item, or to the end of the list when there is none.
            // A sheet without its title item stays without rows.
            var startIndex = Report.ReportItems.FindIndex(x => x.IsRoot && x.Name == worksheet.Name);
            if (startIndex < 0)
            {
                return;
            }
            var reportItems = Report.ReportItems;
            // The search for the next root starts after this sheet's own root, so that root does
            // not end its own slice.
            var endIndex = reportItems.FindIndex(startIndex + 1, x => x.IsRoot);
            if (endIndex < 0)
            {
                endIndex = reportItems.Count;
            }
            worksheet.PrinterSettings.TopMargin = 0.5m;

            ReportGenerator.ReportModels.ReportItem previousReportItem = null;
            for (var i = startIndex; i < endIndex; i++)
            {
                var reportItem = reportItems[i];
                ReportGenerator.ReportModels.ReportItem nextReportItem = null;
                // Only items inside the slice count as "next". The final item gets null, even when
                // another sheet's root follows it in the list.
                if (i < endIndex - 1)
                {
                    nextReportItem = reportItems[i + 1];
                }
                // A null entry is skipped without moving the cursor and without becoming
                // previousReportItem.
                if (reportItem != null)
                {
                    // Level 1 is always a heading. Levels 2 and 3 take the two-row value layout if
                    // either year has a value, and otherwise fall back to a heading. Levels 0 and
                    // below write nothing but still move the cursor by one row.
                    if (reportItem.Level == 1)
                    {
                        AddTextEntry(worksheet, reportItem);
                    }
                    else if (reportItem.Level == 2 || reportItem.Level == 3)
                    {
                        if (reportItem.CurrentYearValue.HasValue || reportItem.PreviousYearValue.HasValue)
                        {
                            AddValueEntry(worksheet, reportItem);
                        }
                        else
                        {
                            AddTextEntry(worksheet, reportItem);
                        }
                    }
                    else if (reportItem.Level >= 4)
                    {
                        // The header row goes only at the change from a level of 3 or lower to a
                        // detail level. Example: levels 2, 4, 4, 5 give one header before the
                        // first 4. The first item of the slice never gets one, because
                        // previousReportItem is still null.
                        if (previousReportItem != null && previousReportItem.Level <= 3)
                        {
                            AddColumnHeaderRow(worksheet);
                        }
                        AddDetailEntry(worksheet, reportItem, nextReportItem);
                    }
                    previousReportItem = reportItem;
                    // This is one extra row after each non-null item. Writers that already moved
                    // the cursor leave a blank row this way.
                    ++CellValuesRow;
                }
            }
        }

        #endregion Content

        #region Document Properties

        protected override void AddDocumentProperties(OfficeOpenXml.ExcelPackage package)
        {
            // Base properties are written first; then every worksheet in the package gets the same
            // column sizing.
            base.AddDocumentProperties(package);

            foreach (var sheet in package.Workbook.Worksheets)
            {
                // Column 1 is set to a fixed width after AutoFitColumns. Otherwise auto-fit would
                // size it to the longest wrapped label and undo the wrapping. A sheet with no cells
                // has no Dimension and nothing to fit.
                if (sheet.Dimension != null)
                {
                    sheet.Cells[sheet.Dimension.Address].AutoFitColumns();
                }
                // Every sheet, even an empty one, ends with column A at width 50.
                sheet.Column(1).Width = 50;
            }
        }

        #endregion
    }
}
