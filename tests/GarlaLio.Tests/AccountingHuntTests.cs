using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml.Wordprocessing;
using GarlaLio.Extensions.Open_XML_SDK;
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ExcelReports;
using GarlaLio.Reports.ReportViewModels;
using OfficeOpenXml;
using ReportGenerator.ReportModels;
using Xunit;

namespace GarlaLio.Tests
{
    public class AccountingHuntTests
    {
        private static object Create(string typeName)
        {
            return Activator.CreateInstance(typeof(Account).Assembly.GetType(typeName, true), true);
        }

        // The Saldenliste export writes each account's FullNumber; the Excel import reads "1200_2" as
        // part 2 of the split account 1200, so a split account comes back as itself.
        [Fact]
        public void SplitAccountExportedToTheSaldenlisteImportsBackAsTheSameSplitAccount()
        {
            var path = Path.Combine(Path.GetTempPath(), "Saldenliste-" + Guid.NewGuid() + ".xlsx");
            var account = new Account(1200, "Bank", 10, null)
            {
                SplitSuffix = 2,
                AccountingRecords = new List<AccountingRecord>(),
                AccountingRecordTargets = new ObservableCollection<AccountingRecordTarget>()
            };
            try
            {
                var writer = Create("GarlaLio.Accounting.Writers.WpXlsxWriter");
                writer.GetType().GetMethod("writeAccountData").Invoke(writer, new object[] { new List<string> { path }, new List<Account> { account } });

                List<Account> accounts;
                using (var stream = File.OpenRead(path))
                {
                    var reader = Create("GarlaLio.Accounting.Readers.GenericXlsxAccountReader");
                    accounts = (List<Account>)reader.GetType().GetMethod("readAccountData").Invoke(reader, new object[] { new List<Stream> { stream } });
                }

                var read = Assert.Single(accounts);
                Assert.Equal(1200, read.Number);
                Assert.Equal(2, read.SplitSuffix);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private class Statement : IReportViewModel
        {
            public Report Report { get; set; }
        }

        private class GuVSheet : GuVExcelReport
        {
            public void Write(ExcelWorksheet worksheet) => CreateExcelReport(worksheet);
        }

        // The GuV export heads its amount columns with the year of the statement: 2025, not 2,025.00.
        [Fact]
        public void GuVExportHeadsTheCurrentYearColumnWithThePlainYear()
        {
            // WpSingleton is internal; its currency is set so the heading needs no settings store.
            var singleton = typeof(Account).Assembly.GetType("GarlaLio.WpSingleton").GetProperty("Instance").GetValue(null);
            var currency = singleton.GetType().GetField("_currency", BindingFlags.Instance | BindingFlags.NonPublic);
            var previous = currency.GetValue(singleton);
            currency.SetValue(singleton, "EUR");
            var report = new Report { Stichtag = new DateTime(2025, 12, 31) };
            report.ReportItems.Add(new ReportItem { IsSeparator = true });
            try
            {
                using (var package = new ExcelPackage())
                {
                    var sheet = package.Workbook.Worksheets.Add("GuV");
                    new GuVSheet { ReportViewModel = new Statement { Report = report } }.Write(sheet);

                    Assert.Equal("2025", sheet.Cells[4, 37].Text);
                }
            }
            finally
            {
                currency.SetValue(singleton, previous);
            }
        }

        private class VermoegenslageSheet : VermoegenslageExcelReport
        {
            public void Write(ExcelWorksheet worksheet) => CreateExcelReport(worksheet);
        }

        // The Vermoegenslage export writes a position's text into its merged text range and its
        // amounts beside it (the copy into the range used to throw once the range was merged).
        [Fact]
        public void VermoegenslageExportWritesAPositionIntoItsMergedTextRange()
        {
            var report = new Report { Stichtag = new DateTime(2025, 12, 31) };
            report.ReportItems.Add(new ReportItem { Level = 0, Name = "Vermögen" });
            report.ReportItems.Add(new ReportItem { Level = 2, Numbering = "I.", Name = "Anlagen", CurrentYearValue = 100, PreviousYearValue = 80 });
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("V");
                new VermoegenslageSheet { ReportViewModel = new Statement { Report = report } }.Write(sheet);

                var row = Enumerable.Range(1, 30).Single(r => sheet.Cells[r, 2].Text == "I.");
                Assert.Equal("Anlagen", sheet.Cells[row, 3].Text);
                Assert.True(sheet.Cells[row, 3].Merge);
                Assert.Equal(100.0, Convert.ToDouble(sheet.Cells[row, 7].Value));
            }
        }

        private static Word NewWord()
        {
            var sdk = new Open_XML_SDK();
            sdk.Init(new AppConfig(null, null, OpenXmlSdkType.Word));
            sdk.Create();
            return sdk.WordObj();
        }

        // The Word export's section break restarts the page numbers of a section it hands a page
        // number (the callers pass their section index); the number used to stop one call short.
        [Fact]
        public void AWordSectionBreakGivenAPageNumberRestartsItsPageNumbers()
        {
            var word = NewWord();
            word.AddSectionBreak(2, 2, 2, 2, 11906, 16838, 720, 720, 1);

            var numbering = word.Body.Descendants<PageNumberType>().Single();
            Assert.Equal(1, numbering.Start.Value);
        }

        // The export's tables carry Word's default look 04A0: header row and first column, rows
        // banded, columns not (0x0200 means no row banding, 0x0400 no column banding).
        [Fact]
        public void AnExportedTableHasWordsDefaultLook()
        {
            var look = WordHelper.CreateTable(5000, 2).GetFirstChild<TableProperties>().GetFirstChild<TableLook>();

            Assert.True(look.FirstRow.Value && look.FirstColumn.Value);
            Assert.False(look.NoHorizontalBand.Value);
            Assert.True(look.NoVerticalBand.Value);
        }

        // The export's decimal list and its bullet list get numbering instances of their own,
        // also when the template's numbering part is empty.
        [Fact]
        public void EachWordListGetsANumberingInstanceOfItsOwn()
        {
            var word = NewWord();
            var numbering = new Numbering();

            var decimals = word.AddNumberingList(numbering, 1);
            var bullets = word.AddNumberingBullet(numbering);

            Assert.NotEqual(decimals.NumberID.Value, bullets.NumberID.Value);
        }

        // A template's numbering part already holds its own list definitions; each list the
        // export adds to it gets a definition id of its own.
        [Fact]
        public void EachWordListAddedToATemplateNumberingGetsItsOwnDefinition()
        {
            var word = NewWord();
            var numbering = new Numbering(new AbstractNum { AbstractNumberId = 3 });

            var first = word.AddNumberingList(numbering, 1);
            var second = word.AddNumberingList(numbering, 1);
            var bullets = word.AddNumberingBullet(numbering);

            var ids = numbering.Elements<AbstractNum>().Select(a => a.AbstractNumberId.Value).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
            Assert.Equal(3, new[] { first, second, bullets }.Select(n => n.AbstractNumId.Val.Value).Distinct().Count());
        }

        // A line break is run content: it goes into a run of a new paragraph, not into the body.
        [Fact]
        public void AWordLineBreakSitsInARun()
        {
            var word = NewWord();

            var lineBreak = word.AddLineBreak();

            Assert.IsType<Run>(lineBreak.Parent);
            Assert.IsType<Paragraph>(lineBreak.Parent.Parent);
        }

        // A document made with Create alone (no numbering or styles part) is written to its file
        // as a complete package that opens again.
        [Fact]
        public void AWordDocumentWithoutNumberingOrStylesSavesToAFileThatOpens()
        {
            var path = Path.Combine(Path.GetTempPath(), "Bericht-" + Guid.NewGuid() + ".docx");
            try
            {
                var sdk = new Open_XML_SDK();
                sdk.Init(new AppConfig(null, path, OpenXmlSdkType.Word));
                sdk.Create();
                sdk.WordObj().AddText("Keine Hinweise");
                sdk.Save();
                sdk.Close();

                using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
                {
                    Assert.Equal("Keine Hinweise", doc.MainDocumentPart.Document.Body.InnerText);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
