using System;
using System.IO;
using System.Linq;
using GarlaLio.Reports.ExcelReports;
using GarlaLio.Reports.ReportViewModels;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using ReportGenerator.ReportModels;
using Xunit;

namespace GarlaLio.Tests
{
    public class AccountingReportsTests
    {
        // The statement view models read SQL Server; the export takes the report they hand on.
        private class Statement : IReportViewModel
        {
            public Report Report { get; set; }
        }

        // Export's first step (CreateExcelApp) may warn with a WPF message box, which Mono lacks:
        // the test runs the sheet steps Export runs after it, in Export's order.
        private class GuVSheet : GuVExcelReport
        {
            public void Write(ExcelWorksheet worksheet)
            {
                InitDefaultSettings(worksheet);
                InitColumnWidths(worksheet);
                AddPageHeader(worksheet);
                CreateExcelReport(worksheet);
            }

            public void BottomLine(ExcelWorksheet worksheet) => DrawHorizantalLine(worksheet, 5, 3, false);
        }

        private class VermoegenslageSheet : VermoegenslageExcelReport
        {
            public void Write(ExcelWorksheet worksheet)
            {
                AddPageHeader(worksheet);
                CreateExcelReport(worksheet);
            }
        }

        private class ErlaeuterungsteilSheet : ErlaeuterungsteilExcelReport
        {
            public void Write(ExcelPackage package)
            {
                var worksheet = package.Workbook.Worksheets.Add(ReportName);
                InitDefaultSettings(worksheet);
                InitColumnWidths(worksheet);
                AddPageHeader(worksheet);
                CreateExcelReport(worksheet);
                AddDocumentProperties(package);
            }
        }

        // The Erlaeuterungsteil export names its sheet after the report; a report without a title item of that name
        // (the engine stand-in adds none) gives a sheet without rows, as the assigned-accounts export does. It threw
        // on the missing start and then on the empty sheet's missing Dimension, so no file was written.
        [Fact]
        public void ErlaeuterungsteilExportWithoutItsTitleItemWritesAnEmptySheet()
        {
            var report = new Report { MandantName = "Muster GmbH", Stichtag = new DateTime(2025, 12, 31) };
            report.ReportItems.Add(new ReportItem { Level = 0, Name = "Anderes Blatt" });
            using (var package = new ExcelPackage())
            {
                var export = new ErlaeuterungsteilSheet { ReportViewModel = new Statement { Report = report } };
                export.Write(package);
                package.SaveAs(new MemoryStream());

                var sheet = package.Workbook.Worksheets[export.ReportName];
                Assert.Null(sheet.Dimension);
                Assert.Equal(50, sheet.Column(1).Width);
            }
        }

        // The Vermoegenslage export heads its sheet with "Nr." and the year of the report date, and
        // each group header row shows that year in its first cell.
        [Fact]
        public void VermoegenslageExportShowsTheYearOfTheReportDate()
        {
            var report = new Report { MandantName = "Muster GmbH", Stichtag = new DateTime(2025, 12, 31) };
            report.ReportItems.Add(new ReportItem { Level = 0, Name = "Vermögen" });
            report.ReportItems.Add(new ReportItem { Level = 2, Numbering = "I.", Name = "Anlagen", CurrentYearValue = 100, PreviousYearValue = 80 });
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("V");
                new VermoegenslageSheet { ReportViewModel = new Statement { Report = report } }.Write(sheet);

                Assert.Equal("Nr.2025", sheet.Cells[1, 1].Text);
                var groupRow = Enumerable.Range(2, 30).Single(r => sheet.Cells[r, 2].Text == "Vermögen");
                Assert.Equal("2025", sheet.Cells[groupRow, 1].Text);
            }
        }

        // The Vermoegenslage report closes its last total with a bottom line: a thin line under
        // the row, not a medium line above it as well.
        [Fact]
        public void ABottomLineIsDrawnUnderTheRowOnly()
        {
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("V");
                new GuVSheet().BottomLine(sheet);
                Assert.Equal(ExcelBorderStyle.Thin, sheet.Cells[5, 2].Style.Border.Bottom.Style);
                Assert.Equal(ExcelBorderStyle.None, sheet.Cells[5, 2].Style.Border.Top.Style);
            }
        }

        // MainWindow's GuV export: ReportFactory puts the GuV view model into GuVExcelReport, which
        // writes the statement with EPPlus: this year's amount in column 37, last year's in 38; a row
        // grouped by hand moves this year's amount one column left; a level-1 total after deeper rows
        // is bold; the rows start below the title.
        [Fact]
        public void GuVExportWritesTheStatementWithBothYearsAndHeadlinesWithoutAmounts()
        {
            var report = new Report { MandantName = "Muster GmbH", Stichtag = new DateTime(2025, 12, 31) };
            report.ReportItems.Add(new ReportItem { Level = 1, Name = "Betriebliche Erträge", IsComment = true });
            report.ReportItems.Add(new ReportItem { Level = 2, Number = 1, Name = "Umsatzerlöse", CurrentYearValue = 1000.5, PreviousYearValue = 900 });
            report.ReportItems.Add(new ReportItem { Level = 2, Number = 2, Name = "Sonstige Erträge", ManualGrouping = 1, CurrentYearValue = 50, PreviousYearValue = 40 });
            report.ReportItems.Add(new ReportItem { Level = 1, Number = 3, Name = "Jahresüberschuss", IsSum = true, CurrentYearValue = 1000.5, PreviousYearValue = 900 });
            var bytes = new MemoryStream();
            using (var package = new ExcelPackage())
            {
                new GuVSheet { ReportViewModel = new Statement { Report = report } }.Write(package.Workbook.Worksheets.Add("GuV"));
                package.SaveAs(bytes);
            }

            bytes.Position = 0;
            using (var package = new ExcelPackage(bytes))
            {
                var sheet = package.Workbook.Worksheets["GuV"];
                int RowOf(string name, int column) => Enumerable.Range(1, 20).Single(r => sheet.Cells[r, column].Text == name);

                Assert.Equal("Muster GmbH", sheet.Cells[1, 1].Text);
                Assert.Equal(new GuVSheet().ReportName, sheet.Cells[2, 1].Text);
                var revenue = RowOf("Umsatzerlöse", 3);
                Assert.Equal(1000.5, Convert.ToDouble(sheet.Cells[revenue, 37].Value));
                Assert.Equal(900.0, Convert.ToDouble(sheet.Cells[revenue, 38].Value));
                var grouped = RowOf("Sonstige Erträge", 3);
                Assert.Equal(50.0, Convert.ToDouble(sheet.Cells[grouped, 36].Value));
                Assert.Null(sheet.Cells[grouped, 37].Value);
                Assert.True(sheet.Cells[RowOf("Jahresüberschuss", 2), 37].Style.Font.Bold);
                var headline = RowOf("Betriebliche Erträge", 2);
                Assert.Null(sheet.Cells[headline, 37].Value);
                Assert.Null(sheet.Cells[headline, 38].Value);
            }
        }
    }
}
