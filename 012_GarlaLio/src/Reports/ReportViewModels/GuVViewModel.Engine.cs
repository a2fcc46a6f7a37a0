// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.ReportModels;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    /// <summary>
    /// The steps of the profit and loss statement build. Loading the year's documents, picking documents of the
    /// document groups, adding rows and summing rows are written; the document predicates, the positions rows are
    /// inserted at, the links to the balance sheet, the formula store and the dot spacing are rules not part of this
    /// build: they match nothing or do nothing.
    /// </summary>
    public partial class GuVViewModel
    {
        /// <summary>The GuV totals the balance sheet is linked to.</summary>
        protected enum GuVBilanzPosition
        {
            Gesamtleistung,
            ErgebnisGewoehnlicheGeschaeftstaetigkeit,
            ErgebnisUngewoehnlicheGeschaeftstaetigkeit
        }

        protected bool IsAccountingModuleActive { get; set; }

        protected void LoadDocuments()
        {
            CurrentWpDocuments = LoadCurrentWpDocuments();
        }

        /// <summary>The documents of the document groups that match.</summary>
        protected List<WpDocument> GetDocuments(Func<KeyValuePair<WpDocument, List<WpDocument>>, bool> predicate)
        {
            return DocumentDictionary.Where(predicate).Select(entry => entry.Key).ToList();
        }

        protected void InsertIntoReports(int startPosition, int endPosition, List<WpDocument> documents)
        {
        }

        protected void AddBilanzBoundReport(WpSoftDatabase db, GuVBilanzPosition position, double currentValue, double previousValue)
        {
        }

        protected void UpdateReportItemFormula(WpSoftDatabase db, string formula, Guid defaultDocumentId)
        {
        }

        protected void AddItemToReport(ReportItem item)
        {
            Report.ReportItems.Add(item);
        }

        /// <summary>Sums of the extraordinary rows.</summary>
        protected double[] SumExtraOrdinaryProfit(List<ReportItem> items) => SumValues(items);

        protected double[] GetErgebnisAnzahlGewoehnlicheGeschaeftstaetigkeit() => new double[2];

        protected virtual void AddSixthPart(WpSoftDatabase db)
        {
        }

        protected void SpaceNonTextWithDots()
        {
        }

        protected void SpaceNonMatchingNumberingWithDots()
        {
        }

        protected string GetUpperRowNumbering(int count, bool isUpperCase) => string.Empty;

        protected bool MatchesFirstDocument(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        protected bool MatchesSecondDocument(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        protected bool MatchesThirdDocument(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        protected bool MatchesFourthDocument(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        protected bool MatchesSecondPartDocument(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        protected bool MatchesErgebnisGewoehnlicheSumDocument(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        protected bool MatchesSecondErgebnisDocument(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;
    }
}
