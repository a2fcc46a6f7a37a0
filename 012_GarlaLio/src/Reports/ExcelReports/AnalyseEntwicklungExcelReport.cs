using System;
using System.Collections.Generic;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using GarlaLio;
using GarlaLio.Models.Entities;
using ReportGenerator.ReportModels;

namespace GarlaLio.Reports.ExcelReports
{
    /// <summary>
    /// Statistiken Analyse Entwicklung Excel Report
    /// </summary>
    public class AnalyseEntwicklungExcelReport : ExcelReportBase
    {
        /// <summary>
        /// When false, accounts whose both years round to zero are left out of the analysis.
        /// </summary>
        private bool _showAllAccounts;
        /// <summary>
        /// Column where the header and every data row start. All report columns are offsets from
        /// it, from +0 to +10.
        /// </summary>
        private const int STARTCOL = 4;

        public AnalyseEntwicklungExcelReport()
        {

        }

        public override string ReportFilename
        {
            get { return "Analyse_Entwicklung.xlsx"; }
        }

        public override string ReportName
        {
            get { return "Analyse Entwicklung"; }
        }

        protected override void AddPageHeader(ExcelWorksheet worksheet)
        {
            var startRow = 4;

            var headerTexts = new[]
            {
                "Kontonummer",
                "Kontoname",
                "Nebenbuchkonto",
                "Kreditor",
                "Debitor",
                "Belegnr",
                "Belegdatum",
                "Buchungsdatum",
                "Belegdatum",
                "Buchungsdatum",
                "HabenBetrag"
            };
                
            var col = STARTCOL;
            foreach (var headerText in headerTexts)
            {
                worksheet.Cells[startRow, col].Value = headerText;

                // The column legend is attached as a comment to the first header cell only.
                if (col == STARTCOL)
                {
                    var commentText = @"Spalten:" + Environment.NewLine +
                    @"C-Zeilen:  Nummer meines Interessenkontos" + Environment.NewLine +
                    @"           Bilanz = zu prüfendes Bilanzkonto wie Kasse, Bank, Debitor…" + Environment.NewLine +
                    @"           Aufwendung/Ertrag = Das für die Analyse zu berücksichtigende Bezug-Aufwand-/Ertrag-Konto" + Environment.NewLine +
                    @"           Buchung = zu prüfendes Aufwand-/Ertragskonto …" + Environment.NewLine +
                    @"           GuV = nur anzeigen die Bezugskonten (Klasse 4+8) ohne GuV-Konto (Klasse…" + Environment.NewLine +
                    @"D-Zeilen: hier wird die Kontonummer des Bilanzkonto angezeigt sowie der eingegebene Suchtext" + Environment.NewLine +
                    @"J-Zeilen: Zeitlich betrachtet die ältesten Buchungen" +
                    @"K-Zeilen: Zeitlich betrachtet die letzten Buchungen" +
                    Environment.NewLine + Environment.NewLine +
                    @"Zeilen ab ID:" + Environment.NewLine +
                    @"Diese Zeile ist am Ende dieser Analyse eine Information zur Prüfung:" + Environment.NewLine +
                    @"Jeder Datensatz hat eine Verbindung zu anderen Datensätzen mit der ID." +
                    Environment.NewLine +
                    @"Wenn z.B. der Haupt-Datensatz (Analyse), der gerade analysiert wird, eine Zahlung ist und " +
                    @"dann überwiesene z.B. 3 Rechnungen mit verschiedenen Beträgen und ggf. anderen Zahlungsempfängern als beim Analyse-Hauptkonto, " +
                    @"dann haben diese in Summe auch über 0 aufgehen (die Zahlung). Das nennen wir Buchungsbeleg-ID. Jeder Zugänge (Zeile ab C) " +
                    @"zeigt die Buchungsbeleg an, die auch hier in dieser Zeile bei ""Zeilen ab ID"" angezeigt werden. " +
                    Environment.NewLine + Environment.NewLine +
                    @"Die Anzeige mit diesen verknírpften Belegen dient zur Prüfung des Resultat-Tabelle." +
                    Environment.NewLine +
                    @"Gegenüberstellung Datum-/Buchungsbeleg-ID. Beträge Kreditor-Debitor ob 0 aufgehen oder nicht, exportieren nach Excel in andere Tabelle (temporär) - " +
                    @"Hauptsache, diese Information ist sichtbar." + Environment.NewLine +
                    @"Bedeutung: Es kommen immer 3 ID s vor in einem Buchungsvorgang." +
                    @"Prüfung: Beim der Gegenüberstellung müssen auch 3 ID s erscheinen, wenn nicht, dann ist etwas mit den Daten nicht in Ordnung." +
                    Environment.NewLine + Environment.NewLine;

                    var comment = worksheet.Cells[startRow, col].AddComment(commentText, @"Legend");
                    comment.AutoFit = true;
                }

                worksheet.Cells[startRow, col].Style.WrapText = true;
                // Each header column is fixed at width 15, and wrapping plus the row height of 80
                // keeps long titles readable.
                worksheet.Column(col).Width = 15;

                col++;
            }

            worksheet.Row(startRow).Style.Font.Size = 9;
            worksheet.Row(startRow).Style.Font.Bold = true;
            worksheet.Row(startRow).Height = 80;
            // startRow moves from the title row to the subheader row and then to the sub-ledger
            // rows. It is local, so CurrentRow is not changed here.
            startRow++;

            var subHeaderTexts = new[]
            {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                ""
            };

            col = STARTCOL;
            foreach (var subHeaderText in subHeaderTexts)
            {
                worksheet.Cells[startRow, col].Value = subHeaderText;
                worksheet.Cells[startRow, col].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                col++;
            }

            worksheet.Row(startRow).Style.Font.Size = 9;
            worksheet.Row(startRow).Style.Font.Italic = true;
            startRow++;

            // Only a visible report item whose text matches the worksheet name (case-sensitive)
            // adds sub-ledger rows. No match adds nothing.
            var analyseReportItem = CurrentAnalyseEntwicklung.Report.ReportItems
                .FirstOrDefault(ri => ri.IsVisible && string.Equals(ri.Text, worksheet.Name));

            if (analyseReportItem != null)
            {
                if (!string.IsNullOrEmpty(analyseReportItem.Text))
                {
                    // The item text is split on semicolons and commas, with empty parts dropped,
                    // and each part goes on its own bold row below the subheaders.
                    var nebenbuchKonten = analyseReportItem.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var nebenbuchKonto in nebenbuchKonten)
                    {
                        worksheet.Cells[startRow, STARTCOL].Value = nebenbuchKonto;
                        worksheet.Row(startRow).Style.Font.Size = 9;
                        worksheet.Row(startRow).Style.Font.Bold = true;
                        startRow++;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one report line: its text at STARTCOL, bold at level 0, the optional current and
        /// prior-year totals, then one row per linked account and an optional total row. CurrentRow
        /// must point to the text row on entry.
        /// </summary>
        private void AddWpDocuments(ExcelWorksheet worksheet, ReportItem reportItem)
        {
            worksheet.Cells[CurrentRow, STARTCOL].Value = reportItem.Text;
            worksheet.Cells[CurrentRow, STARTCOL].Style.WrapText = true;

            if (reportItem.Ebene == 0)
                worksheet.Cells[CurrentRow, STARTCOL].Style.Font.Bold = true;

            // Current totals go to STARTCOL+3 and prior-year totals to STARTCOL+6, the same
            // columns the account rows use, so they line up above them.
            if (reportItem.ShowValues)
            {
                double? value = reportItem.Betrag;
                if (value.HasValue)
                {
                    worksheet.Cells[CurrentRow, STARTCOL + 3].Style.Font.Bold = true;
                    worksheet.Cells[CurrentRow, STARTCOL + 3].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    worksheet.Cells[CurrentRow, STARTCOL + 3].Value = reportItem.Betrag;
                    worksheet.Cells[CurrentRow, STARTCOL + 3].Style.Numberformat.Format = @"#.##0,00 €";
                    worksheet.Cells[CurrentRow, STARTCOL + 3].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                }

                value = reportItem.VorjahrBetrag;
                if (value.HasValue)
                {
                    worksheet.Cells[CurrentRow, STARTCOL + 6].Style.Font.Bold = true;
                    worksheet.Cells[CurrentRow, STARTCOL + 6].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    worksheet.Cells[CurrentRow, STARTCOL + 6].Value = reportItem.VorjahrBetrag;
                    worksheet.Cells[CurrentRow, STARTCOL + 6].Style.Numberformat.Format = @"#.##0,00 €";
                    worksheet.Cells[CurrentRow, STARTCOL + 6].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                }
            }

            var wpDocument = reportItem.WpDocument;

            if (wpDocument != null)
            {
                List<Account> accounts = wpDocument.GetAccounts(false);
                List<Account> previousAccounts = null;
                // The previous document is always included, because this flag is fixed to true
                // here.
                bool includePreviousDocument = true;
                bool mergeOnlyExisting = false;

                if (includePreviousDocument)
                {
                    // The previous document is read from reportItem.WpDocument, which is the same
                    // object as wpDocument.
                    var previousDocument = reportItem.WpDocument.PreviousDocument;
                    if (previousDocument != null)
                        previousAccounts = previousDocument.GetAccounts(false);
                }

                // Prior-year accounts are merged into the current list, so each row can carry both
                // years. The merge receives null when there is no previous document.
                accounts = AccountListHelper.Merge(accounts, previousAccounts, mergeOnlyExisting, false);

                if (!_showAllAccounts)
                {
                    // Accounts whose current and prior-year balances both round to zero at two
                    // decimals are hidden unless all accounts are requested. An account with
                    // either balance missing is always kept. Example: balances of 0.004 and -0.003
                    // both round to 0.00 and the account is removed.
                    accounts.RemoveAll(account => account.Saldo.HasValue
                        && account.SaldoVorjahr.HasValue
                        && Math.Abs(Math.Round(account.Saldo.Value, 2, MidpointRounding.AwayFromZero)) < 0.01
                        && Math.Abs(Math.Round(account.SaldoVorjahr.Value, 2, MidpointRounding.AwayFromZero)) < 0.01);
                }

                // A total row is only added when more than one account remains. Its range starts
                // at the row after the report-item text row, because CurrentRow is incremented
                // before each account row is written.
                var hasSumRow = accounts.Count > 1;
                var firstRow = -1;
                if (hasSumRow)
                    firstRow = CurrentRow + 1;

                foreach (var account in accounts)
                {
                    CurrentRow++;
                    AddWpDocuments2(worksheet, wpDocument, account);
                }

                // A firstRow of -1 marks "no total row". With zero or one remaining account,
                // nothing is summed.
                if (firstRow >= 0)
                    AddSumRow(worksheet, firstRow, CurrentRow);
            }
        }

        /// <summary>
        /// Fills one account row in the columns from STARTCOL+1 to STARTCOL+10 of CurrentRow. The
        /// amount and balance are written only when the account has a current balance.
        /// </summary>
        private void AddWpDocuments2(ExcelWorksheet worksheet, WpDocument wpDocument, Account account)
        {
            var italic = false;

            worksheet.Cells[CurrentRow, STARTCOL + 1].Value = account.Kontonr;
            worksheet.Cells[CurrentRow, STARTCOL + 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
            worksheet.Cells[CurrentRow, STARTCOL + 1].Style.Font.Italic = italic;

            worksheet.Cells[CurrentRow, STARTCOL + 2].Value = account.FullName;
            worksheet.Cells[CurrentRow, STARTCOL + 2].Style.Font.Italic = italic;
            worksheet.Cells[CurrentRow, STARTCOL + 2].Style.WrapText = true;

            double difference = 0;
            int sign = 1;

            // The sign is -1 when the account balance and the document balance lie on opposite
            // sides of zero, so the current and prior-year amounts are shown in the orientation of
            // the document. Example: a document balance of -500 and an account balance of 200 give
            // sign -1, so 200 is written as -200. A null account balance compares false in both
            // tests, so the sign stays 1.
            if ((wpDocument.Saldo < 0 && account.Saldo >= 0) || (wpDocument.Saldo >= 0 && account.Saldo < 0))
                sign = -1;

            if (account.Saldo.HasValue)
            {
                double? saldo = account.Saldo;
                double summe = account.Summe;

                // Summe is flipped to positive when the balance is non-negative, so both values
                // share a sign before the deviation is taken.
                if (saldo >= 0 && summe < 0)
                    summe *= -1;

                // A negative balance is flipped only when Summe is non-negative, so both end up on
                // the same side of zero. Example: a balance of -80 with a Summe of 100 becomes 80,
                // and the deviation is then 80 - 100 = -20.
                if (saldo < 0)
                {
                    if (summe >= 0)
                        saldo = saldo * -1;
                }

                // The deviation is computed from the sign-aligned values and is not multiplied by
                // the sign, unlike the amount and balance columns.
                double? abweichung = saldo - summe;
                // The difference uses the adjusted Summe against the unadjusted prior-year Summe.
                // It is only read by the zero prior-year branch below.
                difference = summe - account.SummeVorjahr;

                worksheet.Cells[CurrentRow, STARTCOL + 3].Value = summe * sign;
                worksheet.Cells[CurrentRow, STARTCOL + 3].Style.Numberformat.Format = @"#.##0,00 €";
                worksheet.Cells[CurrentRow, STARTCOL + 3].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, STARTCOL + 3].Style.Font.Italic = italic;

                // Deviations of half a cent or less are left blank, so rounding noise does not
                // show up as a deviation.
                if (Math.Abs(abweichung.Value) > 0.005)
                {
                    worksheet.Cells[CurrentRow, STARTCOL + 4].Value = abweichung;
                    worksheet.Cells[CurrentRow, STARTCOL + 4].Style.Numberformat.Format = @"#.##0,00 €";
                    worksheet.Cells[CurrentRow, STARTCOL + 4].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                    worksheet.Cells[CurrentRow, STARTCOL + 4].Style.Font.Italic = italic;
                }

                worksheet.Cells[CurrentRow, STARTCOL + 5].Value = saldo * sign;
                worksheet.Cells[CurrentRow, STARTCOL + 5].Style.Numberformat.Format = @"#.##0,00 €";
                worksheet.Cells[CurrentRow, STARTCOL + 5].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, STARTCOL + 5].Style.Font.Italic = italic;
            }

            // All comparison columns from STARTCOL+6 onward are written only when a prior-year
            // balance exists, so accounts present in only one year leave them empty.
            if (account.SaldoVorjahr.HasValue)
            {
                worksheet.Cells[CurrentRow, STARTCOL + 6].Value = account.SummeVorjahr * sign;
                worksheet.Cells[CurrentRow, STARTCOL + 6].Style.Numberformat.Format = @"#.##0,00 €";
                worksheet.Cells[CurrentRow, STARTCOL + 6].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, STARTCOL + 6].Style.Font.Italic = italic;

                worksheet.Cells[CurrentRow, STARTCOL + 7].Formula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 3].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);
                worksheet.Cells[CurrentRow, STARTCOL + 7].Style.Numberformat.Format = @"#.##0,00 €";
                worksheet.Cells[CurrentRow, STARTCOL + 7].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, STARTCOL + 7].Style.Font.Italic = italic;

                var ratioFormula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 7].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);
                var ratioSaldoFormula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 9].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);

                // When the prior-year Summe is zero, both ratio formulas are replaced with empty
                // text, whichever sign the difference has.
                if (account.SummeVorjahr == 0)
                {
                    if (difference >= 0)
                    {
                        ratioFormula = "";
                        ratioSaldoFormula = "";
                    }
                    else
                    {
                        ratioFormula = "";
                        ratioSaldoFormula = "";
                    }
                }

                worksheet.Cells[CurrentRow, STARTCOL + 8].Formula = ratioFormula;
                worksheet.Cells[CurrentRow, STARTCOL + 8].Style.Numberformat.Format = "";
                worksheet.Cells[CurrentRow, STARTCOL + 8].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, STARTCOL + 8].Style.Font.Italic = italic;

                worksheet.Cells[CurrentRow, STARTCOL + 9].Formula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 5].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);
                worksheet.Cells[CurrentRow, STARTCOL + 9].Style.Numberformat.Format = @"#.##0,00 €";
                worksheet.Cells[CurrentRow, STARTCOL + 9].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, STARTCOL + 9].Style.Font.Italic = italic;

                worksheet.Cells[CurrentRow, STARTCOL + 10].Formula = ratioSaldoFormula;
                worksheet.Cells[CurrentRow, STARTCOL + 10].Style.Numberformat.Format = "";
                worksheet.Cells[CurrentRow, STARTCOL + 10].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, STARTCOL + 10].Style.Font.Italic = italic;
            }
        }

        /// <summary>
        /// Writes the total row directly below the last account row and advances CurrentRow. The
        /// columns from STARTCOL+3 to STARTCOL+6 span firstRow to lastRow, and the remaining
        /// columns repeat the per-row formulas against the totals.
        /// </summary>
        private void AddSumRow(ExcelWorksheet worksheet, int firstRow, int lastRow)
        {
            CurrentRow++;

            worksheet.Cells[CurrentRow, STARTCOL + 2].Value = "";
            worksheet.Cells[CurrentRow, STARTCOL + 2].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, STARTCOL + 2].Style.Font.Bold = true;

            for (var col = STARTCOL + 3; col <= STARTCOL + 6; col++)
            {
                worksheet.Cells[CurrentRow, col].Formula = string.Concat(new[]
                {
                    "",
                    worksheet.Cells[firstRow, col].Address,
                    "",
                    worksheet.Cells[lastRow, col].Address,
                    ""
                });
                worksheet.Cells[CurrentRow, col].Style.Numberformat.Format = @"#.##0,00 €";
                worksheet.Cells[CurrentRow, col].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Cells[CurrentRow, col].Style.Font.Bold = true;
            }

            worksheet.Cells[CurrentRow, STARTCOL + 7].Formula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 3].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);
            worksheet.Cells[CurrentRow, STARTCOL + 7].Style.Numberformat.Format = @"#.##0,00 €";
            worksheet.Cells[CurrentRow, STARTCOL + 7].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, STARTCOL + 7].Style.Font.Bold = true;

            worksheet.Cells[CurrentRow, STARTCOL + 8].Formula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 7].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);
            worksheet.Cells[CurrentRow, STARTCOL + 8].Style.Numberformat.Format = "";
            worksheet.Cells[CurrentRow, STARTCOL + 8].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, STARTCOL + 8].Style.Font.Bold = true;

            worksheet.Cells[CurrentRow, STARTCOL + 9].Formula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 5].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);
            worksheet.Cells[CurrentRow, STARTCOL + 9].Style.Numberformat.Format = @"#.##0,00 €";
            worksheet.Cells[CurrentRow, STARTCOL + 9].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, STARTCOL + 9].Style.Font.Bold = true;

            worksheet.Cells[CurrentRow, STARTCOL + 10].Formula = string.Concat(worksheet.Cells[CurrentRow, STARTCOL + 9].Address, "", worksheet.Cells[CurrentRow, STARTCOL + 6].Address);
            worksheet.Cells[CurrentRow, STARTCOL + 10].Style.Numberformat.Format = "";
            worksheet.Cells[CurrentRow, STARTCOL + 10].Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Cells[CurrentRow, STARTCOL + 10].Style.Font.Bold = true;
        }

        /// <summary>
        /// Adds the document properties.
        /// </summary>
        protected override void AddDocumentProperties(ExcelPackage package)
        {
            base.AddDocumentProperties(package);
        }
    }
}
