/*
 * Writes the page header of the "Analyse Entwicklung" worksheet. It produces a bold row of eleven
 * column captions from column D, with a legend comment on the first caption. Below that it writes
 * an italic row of empty centred cells, then one bold row for each part of the matching report
 * item's name. A local row counter starts at row 4 and moves down after each block, so the blocks
 * stack in order. The file and report names are fixed strings, and setting document properties is
 * left to the base class.
 */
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
    public partial class AnalyseEntwicklungExcelReport : ExcelReportBase
    {
        private bool _showAllAccounts;
        /// <summary>
        /// EPPlus indexes columns from 1, so the value 4 puts the first caption and every account
        /// row in column D.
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
            // The header starts at row 4, and this method writes nothing into rows 1 to 3.
            var startRow = 4;

            // These eleven captions fill columns D to N, with "Belegdatum" and "Buchungsdatum"
            // each used twice.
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

                // The legend is attached only to the first caption cell, D4.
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

                    // The comment's author is set to "Legend", and AutoFit sizes the comment box
                    // to fit the long text.
                    var comment = worksheet.Cells[startRow, col].AddComment(commentText, @"Legend");
                    comment.AutoFit = true;
                }

                worksheet.Cells[startRow, col].Style.WrapText = true;
                // A fixed width of 15, wrapping and the row height of 80 set below let long
                // captions break over several lines instead of widening the columns.
                worksheet.Column(col).Width = 15;

                col++;
            }

            worksheet.Row(startRow).Style.Font.Size = 9;
            worksheet.Row(startRow).Style.Font.Bold = true;
            worksheet.Row(startRow).Height = 80;
            startRow++;

            // There is one empty entry per caption column, so the italic 9-point format and
            // centring apply to the same eleven columns, D to N.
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

            // The lookup needs the item to be visible and its name to equal the worksheet name
            // exactly, case included. If there is no such item, the header ends after the
            // sub-header row.
            var analyseReportItem = Report.ReportItems
                .FirstOrDefault(ri => ri.IsVisible && string.Equals(ri.Name, worksheet.Name));

            if (analyseReportItem != null)
            {
                if (!string.IsNullOrEmpty(analyseReportItem.Name))
                {
                    // Because the item's name equals the worksheet name, these values come from
                    // the sheet name. For example, "1200;1400,,1600" gives three entries, because
                    // empty parts are dropped, and they land in D6, D7 and D8 below the caption
                    // row (4) and sub-header row (5).
                    var nebenbuchKonten = analyseReportItem.Name.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var nebenbuchKonto in nebenbuchKonten)
                    {
                        worksheet.Cells[startRow, STARTCOL].Value = nebenbuchKonto;
                        worksheet.Row(startRow).Style.Font.Size = 9;
                        worksheet.Row(startRow).Style.Font.Bold = true;
                        // Each part gets its own row, so the next part goes into the same column
                        // one row lower.
                        startRow++;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the document properties.
        /// </summary>
        protected override void AddDocumentProperties(ExcelPackage package)
        {
            // Nothing is added here, so the package gets exactly the properties the base class
            // sets.
            base.AddDocumentProperties(package);
        }
    }
}
