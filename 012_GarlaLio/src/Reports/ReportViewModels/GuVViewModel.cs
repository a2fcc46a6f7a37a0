using ReportGenerator.ReportModels;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    /// <summary>
    /// the GuVViewModel provides calculations of the Gewinn- und Verlustrechnung according to the technical data specifications.
    /// </summary>
    public partial class GuVViewModel : AbstractReportViewModel
    {
        /// <summary>
        /// current sum of ungewöhnlicher Erträge and Aufwendungen
        /// </summary>
        protected double currentSumExtraOrdinaryProfit;

        /// <summary>
        /// previous sum of ungewöhnlicher Erträge and Aufwendungen
        /// </summary>
        protected double previousSumExtraOrdinaryProfit;

        /// <summary>
        /// Ergebnis der Gewöhnlichen Geschäftstätigkeit
        /// </summary>
        protected double[] ergebnisGewoehnlicheGeschaeftstaetigkeit;

        /// <summary>
        /// sum of ungewöhnlicher Erträge and Aufwendungen
        /// </summary>
        protected double[] sumExtraOrdinaryProfit;

        /// <summary>
        /// sets wether we need Bilanzgewinn from GuV in the current report
        /// </summary>
        private bool isBilanzGewinnCurrentUsed;

        /// <summary>
        /// sets wether we need Bilanzgewinn from GuV in the previous report
        /// </summary>
        private bool isBilanzGewinnPreviousUsed;
        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the GuVViewModel class.
        /// </summary>
        /// <param name="jap">Current annual account</param>
        public GuVViewModel(Jahresabschluss jap) : this(jap, false, false, false) { }

        /// <summary>
        /// Initializes a new instance of the GuVViewModel class.
        /// </summary>
        /// <param name="jap">Current annual account</param>
        /// <param name="isSilent">Suppress error dialog boxes</param>
        public GuVViewModel(Jahresabschluss jap, bool isSilent) : this(jap, isSilent, false, false) { }

        /// <summary>
        /// Initializes a new instance of the GuVViewModel class.
        /// </summary>
        /// <param name="jap">Current annual account</param>
        /// <param name="isSilent">Suppress error dialog boxes</param>
        /// <param name="isMicroBilGSchema">Limit the Gewinn und Verlustrechnung to the according MicroBilGSchema</param>
        public GuVViewModel(Jahresabschluss jap, bool isSilent, bool isMicroBilGSchema) : this(jap, isSilent, isMicroBilGSchema, false) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="GuVViewModel"/> class.
        /// </summary>
        /// <param name="jap">Current annual account</param>
        /// <param name="isSilent">Suppress error dialog boxes</param>
        /// <param name="isMicroBilGSchema">Limit the Gewinn und Verlustrechnung to the according MicroBilGSchema</param>
        /// <param name="renumberReport">Renumber the report</param>
        public GuVViewModel(Jahresabschluss jap, bool isSilent, bool isMicroBilGSchema, bool renumberReport) : base(jap)
        {
            IsSilent = isSilent;
            IsMicroBilGSchema = isMicroBilGSchema;
            IsAccountingModuleActive = false;
            SetRootGuid();
            LoadDocuments();
            GenerateReport();
            // Empty items are filtered before the micro-entity removal and the renumbering, so
            // numbering only sees the lines that are shown. The dot spacing runs last because it
            // depends on the final numbering.
            FilterNullItems();

            if (IsMicroBilGSchema)
            {
                // Items without a WpDocument, such as captions, are never removed by the MicroBilG
                // filter.
                Report.ReportItems.RemoveAll(r => r.WpDocument != null && r.WpDocument.WpDefaultDocumentId.IsNotInMicroBilGSchema());
            }

            if (renumberReport)
            {
                RenumberReport();
            }

            // now apply different methods to show the non-text - values
            SpaceNonTextWithDots();
            SpaceNonMatchingNumberingWithDots();
        }

        #endregion Constructors.

        #region Methoden
        /// <summary>
        /// Sets the RootGuid to be used for database access.
        /// </summary>
        protected override void SetRootGuid()
        {
            RootGuid = Interface.Constants.WpDefaultDocumentGuid.GuV;
        }

        /// <summary>
        /// Generates the report
        /// </summary>
        protected override void GenerateReport()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                List<WpDocument> removedDocuments;

                // A null UseAlternativeGuV setting is treated as false. Exactly one of the two
                // document sets is dropped from DocumentDictionary.
                if (Jahresabschluss.Settings.UseAlternativeGuV.HasValue && Jahresabschluss.Settings.UseAlternativeGuV.Value)
                {
                    removedDocuments = DocumentDictionary.Where(MatchesFirstDocument).Select(d => d.Key).ToList();
                }
                else
                {
                    removedDocuments = DocumentDictionary.Where(MatchesSecondDocument).Select(d => d.Key).ToList();
                }

                // The keys are collected into a list first, because removing from the dictionary
                // while enumerating it would throw.
                foreach (var document in removedDocuments)
                {
                    DocumentDictionary.Remove(document);
                }

                // The parts must run in this order. Later parts search Reports for items added
                // earlier, such as Umsatzerloese and ErgebnisGewoehnlicheGeschaeftstaetigkeit.
                AddFirstPart(db);

                var secondPart = GetDocuments(MatchesThirdDocument);
                AddSecondPart(secondPart);

                var thirdPart = GetDocuments(MatchesFourthDocument);
                AddThirdPart(thirdPart);

                AddFourthPart();
                AddErgebnisGeschaeftstaetigkeit(db);
                AddFifthPart(db);
                AddSixthPart(db);
            }
        }

        /// <summary>
        /// Filters out any wrongly maked items
        /// </summary>
        protected override void FilterNullItems()
        {
            int num = Report.ReportItems.Count;

            // Walks backwards so RemoveAt only shifts items already visited. The last item has no
            // next item, so it is never removed here.
            while (num-- > 0)
            {
                ReportItem filterItem = Report.ReportItems[num];
                ReportItem nextItem = null;

                if (num < Report.ReportItems.Count - 1)
                {
                    nextItem = Report.ReportItems[num + 1];
                }

                if (filterItem != null && !filterItem.IsMainGroup && !filterItem.IsCaption && !filterItem.IsTextOnly && filterItem.WpDocument != null)
                {
                    // items with a value stay
                    if (filterItem.CurrentYearValue.HasValue && !(Math.Abs(filterItem.CurrentYearValue.Value) < 0.005))
                    {
                        continue;
                    }

                    if (filterItem.PreviousYearValue.HasValue && !(Math.Abs(filterItem.PreviousYearValue.Value) < 0.005))
                    {
                        continue;
                    }

                    // if the level has no GUV value, remove this item
                    if (nextItem != null && nextItem.Level <= filterItem.Level)
                    {
                        Report.ReportItems.RemoveAt(num);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the first part.
        /// </summary>
        /// <param name="db">The current database connection</param>
        protected virtual void AddFirstPart(WpSoftDatabase db)
        {
            Report.ReportItems.Add(GetReportItem(string.Empty, 1, 5));
            var documents = GetDocuments(d => d.Key.Mapping == 1 && d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.Umsatzerloese);

            // If there are no current Umsatzerloese documents, a stored Umsatzerloese record of
            // this annual account is looked up. The documents from years before its Year are
            // inserted instead.
            if (!documents.Any())
            {
                var umsatzerloese = db.WpDocuments
                    .FirstOrDefault(wp => wp.Mapping == 1
                                        && wp.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id
                                        && wp.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.Umsatzerloese);

                if (umsatzerloese != null)
                {
                    var maxYear = umsatzerloese.Year;
                    var documentsToAdd = GetDocuments(d => d.Key.Mapping == 1 && d.Key.Year < maxYear);

                    InsertIntoReports(6, 8, documentsToAdd);
                }
            }

            InsertIntoReports(6, 8, documents);
            var umsatzGUV = Report.ReportItems.FirstOrDefault(r => r.WpDocument != null && r.WpDocument.WpDefaultDocumentId.Equals(Interface.Constants.WpDefaultDocumentGuid.Umsatzerloese));

            // Both years default to 0 when no Umsatzerloese item exists or it has no value, so the
            // balance-sheet link is always written.
            double gesamtleistung1 = 0.0;
            double gesamtleistung2 = 0.0;

            if (umsatzGUV != null)
            {
                if (umsatzGUV.CurrentYearValue.HasValue)
                {
                    gesamtleistung1 = umsatzGUV.CurrentYearValue.Value;
                }

                if (umsatzGUV.PreviousYearValue.HasValue)
                {
                    gesamtleistung2 = umsatzGUV.PreviousYearValue.Value;
                }
            }

            AddBilanzBoundReport(db, GuVBilanzPosition.Gesamtleistung, gesamtleistung1, gesamtleistung2);

            List<WpDocument> secondPart = GetDocuments(d => d.Key.Mapping == 1 && d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.ErhoehungBestandFertigUndUnfertig);
            InsertIntoReports(8, 10, secondPart);

            var erhoehungBestand = Report.ReportItems.FirstOrDefault(r => r.WpDocument != null && r.WpDocument.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.ErhoehungBestandFertigUndUnfertig);

            if (erhoehungBestand != null)
            {
                double? valueCurrent = null;

                if (erhoehungBestand.CurrentYearValue.HasValue)
                {
                    // Values are rounded to cents before the formula is chosen. For example,
                    // -0.004 rounds to -0.0, which is not below 0, so it gives "EF" rather than
                    // "BET".
                    valueCurrent = Math.Round(erhoehungBestand.CurrentYearValue.Value, 2);
                }

                double? valuePrevious = null;

                if (erhoehungBestand.PreviousYearValue.HasValue)
                {
                    valuePrevious = Math.Round(erhoehungBestand.PreviousYearValue.Value, 2);
                }

                // GetValueAdded also writes the formula to the database, so the stored formula and
                // the report item stay in step.
                erhoehungBestand.Formula = GetValueAdded(db, valueCurrent, valuePrevious);
            }

            var remainingDocuments = GetDocuments(MatchesSecondPartDocument);
            InsertIntoReports(10, 12, remainingDocuments);
        }

        /// <summary>
        /// Adds the second part
        /// </summary>
        /// <param name="secondPart">the second part</param>
        protected virtual void AddSecondPart(List<WpDocument> secondPart)
        {
            InsertIntoReports(12, 15, secondPart);
        }

        /// <summary>
        /// Adds the third part
        /// </summary>
        /// <param name="thirdPart">the third part</param>
        protected virtual void AddThirdPart(List<WpDocument> thirdPart)
        {
            InsertIntoReports(10, 12, thirdPart);
        }

        /// <summary>
        /// Adds the fourth part
        /// </summary>
        protected virtual void AddFourthPart()
        {
            var abschreibungen = GetDocuments(d => d.Key.Mapping == 1 && d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.Abschreibungen);
            InsertIntoReports(27, 29, abschreibungen);

            var sonstAufwand = GetDocuments(d => d.Key.Mapping == 1 && d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.SonstigerAufwand);
            InsertIntoReports(35, 37, sonstAufwand);
        }

        /// <summary>
        /// Adds the Ergebnis Geschaeftstaetigkeit part
        /// </summary>
        /// <param name="db">The current database connection</param>
        protected virtual void AddErgebnisGeschaeftstaetigkeit(WpSoftDatabase db)
        {
            // then the first sum item
            var sumFinancialResult = GetDocuments(MatchesErgebnisGewoehnlicheSumDocument);
            InsertIntoReports(39, 40, sumFinancialResult);

            // the second sum item
            var summExploitation = GetDocuments(d => d.Key.Mapping == 1 && d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.SonstigerZinsErtrag);
            InsertIntoReports(44, 50, summExploitation);

            var otherTaxes = GetDocuments(MatchesSecondErgebnisDocument);
            InsertIntoReports(50, 51, otherTaxes);

            // Jahresüberschuss / Jahresfehlbetrag
            ergebnisGewoehnlicheGeschaeftstaetigkeit = GetErgebnisAnzahlGewoehnlicheGeschaeftstaetigkeit();

            var item = DocumentDictionary.FirstOrDefault(d => d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.ErgebnisGewoehnlicheGeschaeftstaetigkeit).Key;

            // EKV
            var reportErgebnisGeschaeftstaetigkeit = GetReportItem(item, 5, 10);
            reportErgebnisGeschaeftstaetigkeit.CurrentYearValue = ergebnisGewoehnlicheGeschaeftstaetigkeit[0];
            reportErgebnisGeschaeftstaetigkeit.PreviousYearValue = ergebnisGewoehnlicheGeschaeftstaetigkeit[1];

            Report.ReportItems.Add(reportErgebnisGeschaeftstaetigkeit);

            // GV and Bilanz
            AddBilanzBoundReport(
                db,
                GuVBilanzPosition.ErgebnisGewoehnlicheGeschaeftstaetigkeit,
                ergebnisGewoehnlicheGeschaeftstaetigkeit[0] * (-1),
                ergebnisGewoehnlicheGeschaeftstaetigkeit[1] * (-1));
        }

        /// <summary>
        /// Adds the fifth part
        /// </summary>
        /// <param name="db">The current database connection</param>
        protected virtual void AddFifthPart(WpSoftDatabase db)
        {
            // The target position depends on the schema: 74 for MicroBilG, otherwise 70.
            var index = 70;

            if (IsMicroBilGSchema)
            {
                index = 74;
            }

            var tillStichtag = WpSingleton.Instance.JahresabschlussForAccounting.Stichtag;

            if (tillStichtag != null)
            {
                tillStichtag = WpSingleton.Instance.JahresabschlussForAccounting.Stichtag;
                var dt = tillStichtag.Value;

                // Ausserordentliche Ertraege and Aufwendungen are only inserted for reporting
                // dates before the cutoff. Without a Stichtag they are never inserted.
                if (dt.Date < new DateTime(2005, 8, 22))
                {
                    var documentsAUim = GetDocuments(d => d.Key.Mapping == 1 && d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.AusserordentlicherErtrag);
                    InsertIntoReports(800, index, documentsAUim);

                    var documentsAUip = GetDocuments(d => d.Key.Mapping == 1 && d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.AusserordentlicherAufwand);
                    InsertIntoReports(810, index, documentsAUip);
                }
            }

            // Everything after the last ErgebnisGewoehnlicheGeschaeftstaetigkeit line counts as
            // extraordinary. If that line is missing, no extraordinary result is added or linked
            // to the balance sheet.
            var indexResult = Report.ReportItems.FindLastIndex(r => r.WpDocument != null && r.WpDocument.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.ErgebnisGewoehnlicheGeschaeftstaetigkeit);

            if (indexResult >= 0)
            {
                var extraOrdinaryItems = Report.ReportItems.GetRange(indexResult + 1, Report.ReportItems.Count - indexResult - 1);
                sumExtraOrdinaryProfit = SumExtraOrdinaryProfit(extraOrdinaryItems);
                currentSumExtraOrdinaryProfit = sumExtraOrdinaryProfit[0];
                var previousSumExtraOrdinaryProfit = sumExtraOrdinaryProfit[1];

                // The balance sheet receives the sums with their sign reversed relative to the
                // report line.
                AddBilanzBoundReport(db, GuVBilanzPosition.ErgebnisUngewoehnlicheGeschaeftstaetigkeit, currentSumExtraOrdinaryProfit * (-1), previousSumExtraOrdinaryProfit * (-1));

                var document = DocumentDictionary.FirstOrDefault(d => d.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.AusserordentlichesErgebnis).Key;
                var reportAusserordentlichesErgebnis = GetReportItem(document, 5, 10);
                reportAusserordentlichesErgebnis.CurrentYearValue = currentSumExtraOrdinaryProfit;
                reportAusserordentlichesErgebnis.PreviousYearValue = previousSumExtraOrdinaryProfit;

                AddItemToReport(reportAusserordentlichesErgebnis);
            }
        }

        /// <summary>
        /// Gets a value indicating whether Bilanzgewinn is used in current report
        /// </summary>
        public bool IsBilanzGewinnCurrentUsed { get => isBilanzGewinnCurrentUsed; private set => isBilanzGewinnCurrentUsed = value; }

        /// <summary>
        /// Gets a value indicating whether Bilanzgewinn is used in previous report
        /// </summary>
        public bool IsBilanzGewinnPreviousUsed { get => isBilanzGewinnPreviousUsed; private set => isBilanzGewinnPreviousUsed = value; }

        /// <summary>
        /// Gets a value indicating whether the documents contain an Ergebnis nach Steuern
        /// </summary>
        protected bool HasErgebnisNachSteuern => DocumentDictionary.Any(r => r.Key.Mapping == 1 && r.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.ErgebnisNachSteuern);

        /// <summary>
        /// Gets the correct values for entries for Value added / GV
        /// </summary>
        /// <param name="db">Connection to the SqlCE-DB</param>
        /// <param name="currentValue">Value of the current year</param>
        /// <param name="previousValue">Value of the previous year</param>
        /// <returns>The formated string</returns>
        private string GetValueAdded(WpSoftDatabase db, double? currentValue, double? previousValue)
        {
            var builder = new System.Text.StringBuilder();
            var formula = "ERG";

            if (currentValue != null)
            {
                if (currentValue < 0)
                {
                    formula = "BET";
                }
                else
                {
                    formula = "EF";
                }
            }
            else if (previousValue != null)
            {
                formula = "EF";
            }

            builder.Append(formula);

            if (previousValue != null)
            {
                string formulaPrevious = "ERG";

                if (previousValue < 0)
                {
                    formulaPrevious = "BET";
                }

                if (formulaPrevious != formula)
                {
                    builder.Append(formulaPrevious);
                }
            }

            builder.Append("ALABILANZ");

            UpdateReportItemFormula(db, builder.ToString(), Interface.Constants.WpDefaultDocumentGuid.ErhoehungBestandFertigUndUnfertig);

            return builder.ToString();
        }

        /// <summary>
        /// Returns a record of the spezified type as found in the database.
        /// </summary>
        /// <param name="wpDocument">Current Wp document</param>
        /// <param name="level">Level in hierachy</param>
        /// <param name="sumLevel">Level in hierachy where sums begin</param>
        /// <returns>ReportItem with corresponding information</returns>
        protected override ReportItem GetReportItem(WpDocument wpDocument, int level, int sumLevel)
        {
            var reportItem = base.GetReportItem(wpDocument, level, sumLevel);

            if (reportItem != null)
            {
                if (reportItem.CurrentYearValue != null)
                {
                    // Every item built here has its sign flipped (e.g. 1200.50 becomes -1200.50).
                    // A null value stays null, so "no value" is never turned into 0. Totals handed
                    // to AddBilanzBoundReport are multiplied by -1 again where needed.
                    reportItem.CurrentYearValue = (reportItem.CurrentYearValue ?? 0) * -1;
                }

                if (reportItem.PreviousYearValue != null)
                {
                    reportItem.PreviousYearValue = (reportItem.PreviousYearValue ?? 0) * -1;
                }
            }

            return reportItem;
        }

        /// <summary>
        /// Gets the numbering of the report
        /// </summary>
        /// <param name="level">Level in hierachy</param>
        /// <param name="count">Line in report</param>
        /// <param name="item">Report item</param>
        /// <returns>Numbering of the report</returns>
        protected override string GetNumbering(int level, int count, ReportItem item)
        {
            var num = string.Empty;

            if (item != null)
            {
                // Levels 0 and 1 get no number. Level 2 is numbered by count, e.g. "3)". Level 3
                // uses GetUpperRowNumbering. Any other level throws.
                if (level == 0 || level == 1)
                {
                    // headline
                    // nothing to do
                }
                else if (level == 2)
                {
                    num = Convert.ToString(count);
                }
                else if (level == 3)
                {
                    num = GetUpperRowNumbering(count, false);
                }
                else
                {
                    throw new Exception("Die Konstruktionsgrundlage des Modules GuV enthlt eine vorher nicht bercksichtigte Ebene " + level);
                }

                if (!string.IsNullOrEmpty(num))
                {
                    num = num + ")";
                }
            }

            return num;
        }

        /// <summary>
        /// Checks whether the document is the Jahresüberschuss / Jahresfehlbetrag (Passiv) of the current annual account
        /// </summary>
        /// <param name="document">The document to check</param>
        /// <returns>True if the document matches</returns>
        private bool IsJahresueberschussFehlbetragPassivDocument(WpDocument document)
        {
            // Only documents of the current annual account match. The same document type from
            // another year returns false.
            if (document.JahresabschlussId == Jahresabschluss.Id)
            {
                return document.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the document is the Gewinn- / Verlustvortrag of the current annual account
        /// </summary>
        /// <param name="document">The document to check</param>
        /// <returns>True if the document matches</returns>
        private bool IsGewinnVerlustvortragDocument(WpDocument document)
        {
            if (document.JahresabschlussId == Jahresabschluss.Id)
            {
                return document.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.GewinnVerlustvortrag;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the document is the Bilanzgewinn / Bilanzverlust (Passiv) of the current annual account
        /// </summary>
        /// <param name="document">The document to check</param>
        /// <returns>True if the document matches</returns>
        private bool IsBilanzgewinnVerlustPassivDocument(WpDocument document)
        {
            if (document.JahresabschlussId == Jahresabschluss.Id)
            {
                return document.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the entry is a Bilanzgewinn / Bilanzverlust of the GuV which is no sum document
        /// </summary>
        /// <param name="entry">The entry to check</param>
        /// <returns>True if the entry matches</returns>
        private bool IsBilanzgewinnVerlustGuVEntry(KeyValuePair<WpDocument, List<WpDocument>> entry)
        {
            // Only visible GuV documents (Mapping 1) that are not sum documents qualify.
            if (entry.Key.Mapping == 1 && entry.Key.IsVisible && !SumDocuments.Contains(entry.Key))
            {
                return entry.Key.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.BilanzgewinnVerlustGuV;
            }

            return false;
        }
        #endregion Methoden
    }
}
