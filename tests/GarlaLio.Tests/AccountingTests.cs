using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using GarlaLio.Extensions.Open_XML_SDK;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;
using GarlaLio.Models.Entities;
using OfficeOpenXml;
using Xunit;

namespace GarlaLio.Tests
{
    public class AccountingTests
    {
        // The readers and the writer are internal: the import picks them by type name, as here.
        private static object Create(string typeName)
        {
            // GetType with true throws when the type name is missing, so a renamed reader fails
            // here; true for CreateInstance allows a non-public constructor.
            return Activator.CreateInstance(typeof(Account).Assembly.GetType(typeName, true), true);
        }

        private static object Call(object target, string method, params object[] args)
        {
            try
            {
                // GetMethod finds only a public method of that name and throws if it is
                // overloaded.
                return target.GetType().GetMethod(method).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the reader's own exception with its stack, so Assert.Throws sees
                // InvalidDataException and not TargetInvocationException.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                // Never reached, since Throw always throws; the catch must still end in a throw or
                // a return.
                throw;
            }
        }

        private static List<Account> ReadDatev(params string[] files)
        {
            // The test data is plain ASCII, so the bytes are the same under any default encoding.
            var streams = files.Select(f => (Stream)new MemoryStream(Encoding.Default.GetBytes(f))).ToList();
            // The list is one argument: readAccountData takes all files at once, which is how a
            // number repeated across files can be found.
            return (List<Account>)Call(Create("GarlaLio.Accounting.Readers.DatevProAccountReader"), "readAccountData", streams);
        }

        private const string DatevHeader = "Kontonummer;Kontenbeschriftung;Sonstiges;EbWertSoll;EbWertHaben;JvzSoll;JvzHaben\r\n";

        [Fact]
        public void DatevProExportBecomesAccounts()
        {
            var accounts = ReadDatev(DatevHeader +
                                     "1200;Bank;x;150000;50000;20000;5000\r\n" +
                                     "8400;Erloese;x;0;0;0;250050\r\n");

            Assert.Equal(new[] { 1200, 8400 }, accounts.Select(a => a.Number));
            Assert.Equal(new[] { "Bank", "Erloese" }, accounts.Select(a => a.Name));
            // Opening balance (Soll - Haben) / 100, closing balance adds the year's movements.
            Assert.Equal(1000d, accounts[0].PreviousValue);
            // Bank: 1000 + (20000 - 5000) / 100 = 1150; Erloese: 0 + (0 - 250050) / 100 = -2500.5.
            Assert.Equal(1150d, accounts[0].Value);
            // Follows the sign of the closing balance: true for 1150, false for -2500.5.
            Assert.True(accounts[0].IsBookingValuePositive);
            Assert.Equal(-2500.5d, accounts[1].Value);
            Assert.False(accounts[1].IsBookingValuePositive);
        }

        [Fact]
        public void DatevProRowWithoutAmountIsSkipped()
        {
            // An empty EbWertSoll drops the row, even though its other amounts are 0.
            var accounts = ReadDatev(DatevHeader +
                                     "1200;Bank;x;;0;0;0\r\n" +
                                     "1400;Forderungen;x;100;0;0;0\r\n");

            Assert.Equal(1400, Assert.Single(accounts).Number);
        }

        [Fact]
        public void DatevProAccountNumberTwiceAcrossFilesStopsTheImport()
        {
            var file = DatevHeader + "1200;Bank;x;100;0;0;0\r\n";

            // The same file twice gives 1200 once in each, which stops the whole import rather
            // than skipping a row.
            Assert.Throws<InvalidDataException>(() => ReadDatev(file, file));
        }

        [Fact]
        public void SaldenlisteExportReadsBackWithEpplus()
        {
            var account = new Account(1200, "Bank", 1150.5, 1000)
            {
                AccountingRecords = new List<AccountingRecord>(),
                AccountingRecordTargets = new ObservableCollection<AccountingRecordTarget>()
            };
            // A fresh Guid per run keeps runs and leftover files from clashing.
            var path = Path.Combine(Path.GetTempPath(), "Saldenliste-" + Guid.NewGuid() + ".xlsx");
            try
            {
                Call(Create("GarlaLio.Accounting.Writers.WpXlsxWriter"), "writeAccountData",
                     new List<string> { path }, new List<Account> { account });

                using (var package = new ExcelPackage(new FileInfo(path)))
                {
                    var sheet = package.Workbook.Worksheets["Saldenliste"];
                    Assert.Equal("Kontonummer", sheet.Cells[1, 1].Text);
                    Assert.Equal("Wert (Vorjahr) optional", sheet.Cells[1, 4].Text);
                    Assert.Equal("1200", sheet.Cells[2, 1].Text);
                    Assert.Equal("Bank", sheet.Cells[2, 2].Text);
                    // Convert.ToDecimal accepts whatever numeric type the cell returns, and the
                    // decimal comparison makes 1150.5 exact.
                    Assert.Equal(1150.5m, Convert.ToDecimal(sheet.Cells[2, 3].Value));
                    Assert.Equal(1000m, Convert.ToDecimal(sheet.Cells[2, 4].Value));
                }
            }
            finally
            {
                if (File.Exists(path))
                {
                    // File.Delete fails on a read-only file, so the attribute is cleared first.
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
        }

        private static List<Account> ReadXlsx(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                var reader = Create("GarlaLio.Accounting.Readers.GenericXlsxAccountReader");
                // The stream is disposed when this returns, so the reader has to finish within the
                // call.
                return (List<Account>)Call(reader, "readAccountData", new List<Stream> { stream });
            }
        }

        // The dialog's Excel import reads the Saldenliste layout the export writes.
        [Fact]
        public void SaldenlisteExportImportsBackThroughTheExcelReader()
        {
            var path = Path.Combine(Path.GetTempPath(), "Saldenliste-" + Guid.NewGuid() + ".xlsx");
            Func<Account, Account> noRecords = a =>
            {
                a.AccountingRecords = new List<AccountingRecord>();
                a.AccountingRecordTargets = new ObservableCollection<AccountingRecordTarget>();
                return a;
            };
            try
            {
                Call(Create("GarlaLio.Accounting.Writers.WpXlsxWriter"), "writeAccountData", new List<string> { path },
                     new List<Account> { noRecords(new Account(1200, "Bank", 1150.5, 1000)), noRecords(new Account(1000, "Kasse", 50, null)) });

                var accounts = ReadXlsx(path);

                Assert.Equal(new[] { 1200, 1000 }, accounts.Select(a => a.Number));
                Assert.Equal(new[] { "Bank", "Kasse" }, accounts.Select(a => a.Name));
                Assert.Equal(new[] { 1150.5, 50 }, accounts.Select(a => a.Value));
                // An empty previous-year cell reads back as null, not 0.
                Assert.Equal(new double?[] { 1000, null }, accounts.Select(a => a.PreviousValue));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // "1200_2" is part 2 of the split account 1200; the unsplit 1200 read before it becomes part 0.
        [Fact]
        public void ExcelImportReadsSplitAccountsAndStopsOnARepeatedNumber()
        {
            var path = Path.Combine(Path.GetTempPath(), "Konten-" + Guid.NewGuid() + ".xlsx");
            // Each call saves over the same path, so the second write replaces the first sheet.
            Action<string[]> write = numbers =>
            {
                using (var package = new ExcelPackage())
                {
                    var sheet = package.Workbook.Worksheets.Add("Konten");
                    var header = new[] { "Kontonummer", "Kontenbeschriftung", "Wert (lfd. Jahr)", "Wert (Vorjahr) optional" };
                    for (int c = 0; c < header.Length; c++) sheet.Cells[1, c + 1].Value = header[c];
                    for (int r = 0; r < numbers.Length; r++)
                    {
                        sheet.Cells[r + 2, 1].Value = numbers[r];
                        sheet.Cells[r + 2, 2].Value = "Bank";
                        // The amount is written as text, so the reader must parse cell text.
                        sheet.Cells[r + 2, 3].Value = "10";
                    }
                    package.SaveAs(new FileInfo(path));
                }
            };
            try
            {
                write(new[] { "1200", "1200_2" });
                var accounts = ReadXlsx(path);
                Assert.Equal(new[] { 1200, 1200 }, accounts.Select(a => a.Number));
                // The unsplit 1200 gets suffix 0 and 1200_2 gets 2.
                Assert.Equal(new int?[] { 0, 2 }, accounts.Select(a => a.SplitSuffix));

                // "12 00" is taken as 1200 again, a repeated number.
                write(new[] { "1200", "12 00" });
                Assert.Throws<InvalidDataException>(() => ReadXlsx(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // The xlsx reader's readAll gives every row below the header with all its columns.
        [Fact]
        public void XlsxReaderReadAllGivesEveryRowBelowTheHeader()
        {
            using (var package = new ExcelPackage())
            using (var stream = new MemoryStream())
            {
                var sheet = package.Workbook.Worksheets.Add("Konten");
                sheet.Cells[1, 1].Value = "Kontonummer";
                sheet.Cells[1, 2].Value = "Kontenbeschriftung";
                sheet.Cells[2, 1].Value = "1200";
                sheet.Cells[2, 2].Value = "Bank";
                sheet.Cells[3, 1].Value = "1000";
                sheet.Cells[3, 2].Value = "Kasse";
                package.SaveAs(stream);
                // SaveAs leaves the stream at its end; the reader would find nothing without the
                // rewind.
                stream.Position = 0;

                var reader = Activator.CreateInstance(typeof(Account).Assembly.GetType("GarlaLio.Accounting.Readers.XlsxReader", true), stream);
                var rows = (List<string[]>)Call(reader, "readAll");

                // The header row is left out: two data rows under it give two results.
                Assert.Equal(new[] { "1200|Bank", "1000|Kasse" }, rows.Select(r => string.Join("|", r)));
            }
        }

        [Fact]
        public void WordDocumentSavesAndReadsBackWithOpenXml()
        {
            var path = Path.Combine(Path.GetTempPath(), "Bericht-" + Guid.NewGuid() + ".docx");
            try
            {
                var sdk = new Open_XML_SDK();
                sdk.Init(new AppConfig(null, path, OpenXmlSdkType.Word));
                sdk.Create();
                var word = sdk.WordObj();
                word.AddStylesDefinitionsPart();
                word.MainDocumentPart.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering();
                word.AddText("Hinweise für Folgeprüfungen");
                word.AddPageBreak();
                word.AddText("Keine Hinweise");
                // Margins are given in centimetres and stored in twips: 2.5 cm = 1417.
                word.SetPageMargins(2.5, 2, 2, 2.5);
                sdk.Save();

                using (var doc = WordprocessingDocument.Open(path, false))
                {
                    // Empty paragraphs are left out, so the check does not depend on where the
                    // page break is placed.
                    var texts = doc.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText).Where(t => t.Length > 0);
                    Assert.Equal(new[] { "Hinweise für Folgeprüfungen", "Keine Hinweise" }, texts);
                    // Exactly one of the breaks is a page break.
                    Assert.Single(doc.MainDocumentPart.Document.Body.Descendants<Break>(), b => b.Type == BreakValues.Page);
                    var margin = doc.MainDocumentPart.Document.Body.Descendants<PageMargin>().Single();
                    // Top is a signed value and Right and Left unsigned ones, as their Open XML
                    // types are; the arguments run top, right, bottom, left.
                    Assert.Equal(1417, margin.Top.Value);
                    // 2 cm is 1133.86 twips, stored as 1133: the fraction is dropped, not rounded.
                    Assert.Equal(1133u, margin.Right.Value);
                    Assert.Equal(1417u, margin.Left.Value);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
