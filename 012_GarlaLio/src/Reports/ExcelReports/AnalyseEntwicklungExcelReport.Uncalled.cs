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
    // Kept out of the build: nothing calls these members (AddWpDocuments has no caller, the other two
    // are called only from it); they need WpDocument.PreviousDocument and ReportItem.ShowValues,
    // which exist nowhere.
    public partial class AnalyseEntwicklungExcelReport
    {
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
    }
}
