/*
 * Builds worksheets for an assigned-accounts development report from one flat list of report
 * items. In that list, each root item opens a section, and a section is matched to the worksheet
 * that carries its name. AddPageHeader writes a fixed heading row and the section title.
 * CreateExcelReport then walks that section's items from row 4 on and passes each one to one of
 * three row writers, chosen by the item's entity type. The writers share the current row through
 * worksheetRow, and only CreateExcelReport advances it.
 */
using System;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using ReportGenerator.ReportModels;

namespace GarlaLio.Reports.ExcelReports
{
    public class ZugeordneteKontenEntwicklungExcelReport : ExcelReportBase
    {
        public ZugeordneteKontenEntwicklungExcelReport()
        {
            
        }

        /// <summary>
        /// Last column of each merged name range, so names fill columns 1 to 3 (or 2 to 3) and
        /// amounts start at column 4.
        /// </summary>
        const int spaltenAnzahl = 3;
        /// <summary>
        /// Excel number format with thousands grouping and two decimals, so 1234.5 shows as
        /// 1,234.50.
        /// </summary>
        const string TextNumberFormat = "#,##0.00";

        /// <summary>
        /// Columns of the heading row; the headings start in the first column.
        /// </summary>
        private enum Header_Columns { von = 1 }

        /// <summary>
        /// Alias for the base class's CurrentRow. It is the single row cursor that every writer
        /// below targets, and only CreateExcelReport moves it.
        /// </summary>
        private int worksheetRow { get => CurrentRow; set => CurrentRow = value; }

        public override string ReportFilename
        {
            get
            {
                return "ZugeordneteKontenEntwicklungReport";
            }
        }

        public override string ReportName
        {
            get
            {
                return "Zugeordnete Konten - Entwicklung Report";
            }
        }

        protected override void AddPageHeader(ExcelWorksheet worksheet)
        {
            // Row 2 holds the column headings, and the section title follows from row 3.
            var aktZeile = 2;

            var headerItems = new[] { "von", "bis", "Bezeichnung", "Konto.Nr.", "Code LLF", "Code BilRK", "Code Fall" };
            // Each heading takes the next column, so the seven headings fill columns 1 to 7.
            var von = (int)Header_Columns.von;
            foreach (var headerItem in headerItems)
            {
                worksheet.Cells[aktZeile, von].Value = headerItem;
                von += 1;
            }

            worksheet.Row(aktZeile).Style.Font.Size = 10;
            worksheet.Row(aktZeile).Style.Font.Bold = true;

            aktZeile = aktZeile + 1;

            // The section root is found because its name equals the worksheet name. With no match,
            // only the heading row is written.
            var firstItem = Report.ReportItems.FirstOrDefault(x => x.IsRoot && x.Name == worksheet.Name);

            if (firstItem != null)
            {
                if (string.IsNullOrEmpty(firstItem.Name) == false)
                {
                    // A multi-line name gives one bold title row per non-empty line, so "A\r\nB"
                    // puts "A" in row 3 and "B" in row 4.
                    var parts = firstItem.Name.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var part in parts)
                    {
                        worksheet.Cells[aktZeile, 1].Value = part;
                        worksheet.Row(aktZeile).Style.Font.Size = 12;
                        worksheet.Row(aktZeile).Style.Font.Bold = true;
                        aktZeile = aktZeile + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the name across merged columns 1 to 3, in bold for Mwst items. Only sum items
        /// also get amounts: current year in column 5 and previous year in column 7, each bold with
        /// a thin top rule.
        /// </summary>
        private void CreateZugeordneteDebitorenExcelReport(ExcelWorksheet worksheet, ReportItem now)
        {
            worksheet.Cells[worksheetRow, 1].Value = now.Name;
            worksheet.Cells[worksheetRow, 1].Style.WrapText = true;

            if (now.EntityType == EntityTypen.Mwst)
            {
                worksheet.Cells[worksheetRow, 1].Style.Font.Bold = true;
            }

            worksheet.Cells[worksheetRow, 1, worksheetRow, spaltenAnzahl].Merge = true;

            if (now.IsSum)
            {
                if (now.CurrentYearValue.HasValue)
                {
                    worksheet.Cells[worksheetRow, 5].Style.Font.Bold = true;
                    worksheet.Cells[worksheetRow, 5].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    worksheet.Cells[worksheetRow, 5].Value = now.CurrentYearValue;
                    worksheet.Cells[worksheetRow, 5].Style.Numberformat.Format = TextNumberFormat;
                    worksheet.Cells[worksheetRow, 5].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                }

                if (now.PreviousYearValue.HasValue)
                {
                    worksheet.Cells[worksheetRow, 7].Style.Font.Bold = true;
                    worksheet.Cells[worksheetRow, 7].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    worksheet.Cells[worksheetRow, 7].Value = now.PreviousYearValue;
                    worksheet.Cells[worksheetRow, 7].Style.Numberformat.Format = TextNumberFormat;
                    worksheet.Cells[worksheetRow, 7].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                }
            }
        }

        /// <summary>
        /// Non-sum items get their numbering in column 1. The name is merged over columns 2 to 3,
        /// and sum items are italic and show no numbering.
        /// </summary>
        private void CreateZugeordneteKreditorenExcelReport(ExcelWorksheet worksheet, ReportItem now, ReportItem next)
        {
            var kursiv = false;
            if (now.IsSum)
            {
                kursiv = true;
            }
            else
            {
                worksheet.Cells[worksheetRow, 1].Value = now.Numbering;
            }

            worksheet.Cells[worksheetRow, 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            worksheet.Cells[worksheetRow, 1].Style.Font.Italic = kursiv;

            worksheet.Cells[worksheetRow, 2].Value = now.Name;
            worksheet.Cells[worksheetRow, 2].Style.Font.Italic = kursiv;
            worksheet.Cells[worksheetRow, 2].Style.WrapText = true;
            worksheet.Cells[worksheetRow, 2, worksheetRow, spaltenAnzahl].Merge = true;

            // Items with Level below 1 move their amounts one column right. Level 0 puts the
            // current year in column 5 and the previous year in column 7, while Level 2 puts them
            // in columns 4 and 6.
            var spalte = 4;
            if (now.Level < 1)
            {
                spalte = 5;
            }

            if (now.CurrentYearValue.HasValue)
            {
                worksheet.Cells[worksheetRow, spalte].Value = now.CurrentYearValue;
                worksheet.Cells[worksheetRow, spalte].Style.Numberformat.Format = TextNumberFormat;
                worksheet.Cells[worksheetRow, spalte].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[worksheetRow, spalte].Style.Font.Italic = kursiv;
            }

            if (now.PreviousYearValue.HasValue)
            {
                // The previous-year value goes two columns right of the current-year column,
                // whether or not a current-year value was written.
                spalte += 2;
                worksheet.Cells[worksheetRow, spalte].Value = now.PreviousYearValue;
                worksheet.Cells[worksheetRow, spalte].Style.Numberformat.Format = TextNumberFormat;
                worksheet.Cells[worksheetRow, spalte].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[worksheetRow, spalte].Style.Font.Italic = kursiv;
            }
        }

        /// <summary>
        /// Writes a fully italic detail line: numbering in column 1, the name in column 2 without a
        /// merge, the current year in column 4 and the previous year in column 6.
        /// </summary>
        private void AddZugeordneteKreditorenKontenNowRow(ExcelWorksheet worksheet, ReportItem item, ReportItem item1)
        {
            worksheet.Cells[worksheetRow, 1].Value = item.Numbering;
            worksheet.Cells[worksheetRow, 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            worksheet.Cells[worksheetRow, 1].Style.Font.Italic = true;

            worksheet.Cells[worksheetRow, 2].Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            worksheet.Cells[worksheetRow, 2].Value = item.Name;
            worksheet.Cells[worksheetRow, 2].Style.Font.Italic = true;
            worksheet.Cells[worksheetRow, 2].Style.WrapText = true;

            if (item.CurrentYearValue.HasValue)
            {
                worksheet.Cells[worksheetRow, 4].Value = item.CurrentYearValue;
                worksheet.Cells[worksheetRow, 4].Style.Numberformat.Format = TextNumberFormat;
                worksheet.Cells[worksheetRow, 4].Style.Font.Italic = true;
                worksheet.Cells[worksheetRow, 4].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

                // When the following item is a sum, a thin bottom border closes this value, so the
                // last detail above a sum is underlined. With no next item, at the section's end,
                // no border is drawn.
                if (item1 != null)
                {
                    if (item1.IsSum)
                    {
                        worksheet.Cells[worksheetRow, 4].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    }
                }
            }

            if (item.PreviousYearValue.HasValue)
            {
                worksheet.Cells[worksheetRow, 6].Value = item.PreviousYearValue;
                worksheet.Cells[worksheetRow, 6].Style.Numberformat.Format = TextNumberFormat;
                worksheet.Cells[worksheetRow, 6].Style.Font.Italic = true;
                worksheet.Cells[worksheetRow, 6].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;

                if (item1 != null)
                {
                    if (item1.IsSum)
                    {
                        worksheet.Cells[worksheetRow, 6].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    }
                }
            }
        }

        protected override void CreateExcelReport(ExcelWorksheet worksheet)
        {
            // The body starts at the fixed row 4, below the heading row and the first title row.
            worksheetRow = 4;

            var first = Report.ReportItems.FindIndex(x => x.IsRoot && x.Name == worksheet.Name);
            if (first >= 0)
            {
                // The section runs up to, but not including, the next root item, or to the end of
                // the list when no root follows. The root itself is the first item written.
                var ende = Report.ReportItems.FindIndex(first + 1, x => x.IsRoot);
                if (ende < 0)
                {
                    ende = Report.ReportItems.Count;
                }

                worksheet.PrinterSettings.TopMargin = 0.5m;

                for (var row = first; row < ende; row = row + 1)
                {
                    var now = Report.ReportItems[row];
                    ReportItem next = null;
                    // next stays null for the section's last item, so the lookahead never reaches
                    // into the following section.
                    if (row < ende - 1)
                    {
                        next = Report.ReportItems[row + 1];
                    }

                    if (now != null)
                    {
                        // Mwst and Steuer are tested first. The ordering comparison below then
                        // catches Kreditoren and any enum value above it.
                        if (now.EntityType == EntityTypen.Mwst || now.EntityType == EntityTypen.Steuer)
                        {
                            CreateZugeordneteDebitorenExcelReport(worksheet, now);
                        }
                        else if (now.EntityType == EntityTypen.Debitoren)
                        {
                            CreateZugeordneteKreditorenExcelReport(worksheet, now, next);
                        }
                        else if (now.EntityType >= EntityTypen.Kreditoren)
                        {
                            AddZugeordneteKreditorenKontenNowRow(worksheet, now, next);
                        }

                        // The row advances for every non-null item, so an item that matches no
                        // branch leaves an empty row. Null items take no row.
                        worksheetRow = worksheetRow + 1;
                    }
                }
            }
        }

        protected override void AddDocumentProperties(ExcelPackage package)
        {
            // Base properties are set first, then column widths are fitted to each sheet's used
            // range.
            base.AddDocumentProperties(package);

            foreach (var worksheet in package.Workbook.Worksheets)
            {
                // Dimension is null on a sheet with no cells, so empty sheets are skipped rather
                // than fitting an undefined range.
                if (worksheet.Dimension != null)
                {
                    worksheet.Cells[worksheet.Dimension.Address].AutoFitColumns();
                }
            }
        }
    }
}
