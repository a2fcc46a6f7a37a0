// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using System.Collections.Generic;
using System.Windows;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ReportViewModels;
using MinoTia;
using ReportGenerator.ReportModels;

namespace ReportGenerator.ReportViewModels
{
    /// <summary>
    /// The steps of the earnings-position build. Picking documents, creating rows and the running sums of the rows are
    /// written; the group predicates, the parts inserted, the internal balance rows and the sum list are rules not
    /// part of this build: they match nothing or do nothing.
    /// </summary>
    public partial class ErtragslageViewModel
    {
        private bool IsAccountImport => false;

        private bool IsMicroBilGSchemaPositionenKorrigieren() => false;

        private void GuVAdjustLevelOrderInternalBilanz()
        {
        }

        private void GuVAddInternalBilanz()
        {
        }

        private void GuVAddInternalMikroBilanz()
        {
        }

        private void ResetArrayStaticPositions()
        {
        }

        private void CalculateSummen()
        {
        }

        private void AddOrUpdateSummenList(string label, int position0, int position1, double[] sums)
        {
        }

        private void GuVAddPart(int position0, int position1, List<WpDocument> documents)
        {
        }

        /// <summary>Sums of the rows so far.</summary>
        private double[] GuVsumGetSumPreviousPosition() => SumValues(Report.ReportItems);

        private double[] GetSumPositionBegrenzungswerte(List<ReportItem> items) => SumValues(items);

        private List<WpDocument> GetDocumentsFromDictionary(Func<KeyValuePair<WpDocument, List<WpDocument>>, bool> predicate) => GetDocuments(predicate);

        private ReportItem CreateReportItem(WpDocument document, int level, int sumLevel) => GetReportItem(document, level, sumLevel);

        private ReportItem CreateReportItem(string label, int level, int sumLevel) => GetReportItem(label, level, sumLevel);

        private string FormatValue(double value) => value.ToString("N2");

        private bool IsSecondDocumentGroup(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        private bool IsEigeneLeistungenGroup(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        private bool IsErgebnisGroup(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        private bool IsSixthPartGroup(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        private bool IsSeventhPartGroup(KeyValuePair<WpDocument, List<WpDocument>> entry) => false;

        private bool IsSeventhPartDocument(WpDocument document) => false;

        private bool IsCountedDocument(WpDocument document) => false;

        /// <summary>The year the program works on.</summary>
        private sealed class WpContext
        {
            public static WpContext Current { get; } = new WpContext();

            public Jahresabschluss CurrentJahresabschluss => GarlaLio.WpSingleton.Instance.CurrentJahresabschluss;

            public bool IsGuvIndividual => false;
        }

        private enum SettingScope
        {
            AnnualReport
        }

        /// <summary>Report settings; none is stored in this build.</summary>
        private sealed class ReportSettings
        {
            public static ReportSettings Current { get; } = new ReportSettings();

            public bool Contains(string name, SettingScope scope) => false;

            public object GetValue(string name, SettingScope scope) => null;
        }

        private static class WindowHelper
        {
            public static Window GetActiveWindow() => Application.Current?.GetActiveWindow();
        }
    }
}
