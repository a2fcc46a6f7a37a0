using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using GarlaLio.Models.Entities;
using ReportGenerator.ReportModels;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Reports.ReportViewModels;
using MinoTia;

namespace ReportGenerator.ReportViewModels
{
    public partial class BilanzViewModel : AbstractReportViewModel
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly List<WpDocument> m_eigenkapitalDocuments;

        private double[] m_bilanzsummen;

        protected StringBuilder errorMsg;

        public BilanzViewModel(Jahresabschluss jap)
            : this(jap, false, false, false)
        {

        }

        public BilanzViewModel(Jahresabschluss jap, bool isSilent)
            : this(jap, isSilent, false)
        {

        }

        public BilanzViewModel(Jahresabschluss jap, bool isSilent, bool isMicroBilGSchema)
            : this(jap, isSilent, isMicroBilGSchema, false)
        {

        }

        /// <summary>
        /// Order of the steps below matters: documents must be loaded before the equity list, the
        /// report must be generated before sums are moved, groups are filtered before numbering,
        /// and the balance is built only after optional deletion of empty rows.
        /// </summary>
        public BilanzViewModel(Jahresabschluss jap, bool isSilent, bool isMicroBilGSchema, bool renumberReport)
            : base(jap)
        {
            m_eigenkapitalDocuments = new List<WpDocument>();
            errorMsg = new StringBuilder();
            CheckParameterInOverLoadedConstructorWithJapParam(this, isSilent);

            IsMicroBilGSchema = isMicroBilGSchema;
            // The GuV model is built only to learn whether the current and previous balance profit
            // rows are used; it is created with the same silent, schema and renumber flags.
            var guvViewModel = new GuVViewModel(Jahresabschluss, isSilent, isMicroBilGSchema, renumberReport);
            IsBilanzGewinnPreviousUsed = guvViewModel.IsGuvPreviousUsed;
            IsBilanzGewinnCurrentUsed = guvViewModel.IsGuvCurrentUsed;

            CreateStructure(this, false);
            InitializeDocuments(this);
            LoadEigenkapitalDocuments();
            CreateEmptyRootNode(this);
            CreateSpacerElders(this);
            CreateGuVElemente(this);
            GenerateReport();
            MoveSumDownward(this);
            FilterEmptyGroups(this);
            CreateNumbering();
            CheckBilanzgewinnItems();

            if (renumberReport)
            {
                DeleteEmptyElements(this);
            }

            CreateBalance(this);

            CollapseChildren(this);

            CheckReport();
        }

        private bool IsBilanzGewinnCurrentUsed { get; }

        private bool IsBilanzGewinnPreviousUsed { get; }

        private void LoadEigenkapitalDocuments()
        {
            // Only direct children of the equity document are collected; without an equity
            // document the list stays empty and level-2 numbering falls back to Roman numerals
            // everywhere.
            var eigenkapitalDoc = CurrentWpDocuments.FirstOrDefault(x => x.DefaultGuid == WpDefaultDocumentGuid.Eigenkapital);
            if (eigenkapitalDoc != default(WpDocument))
            {
                m_eigenkapitalDocuments.AddRange(CurrentWpDocuments.Where(x => x.ParentGuid == eigenkapitalDoc.Guid).ToList());
            }
        }

        protected override void SetRootGuid()
        {
            RootGuid = WpDefaultDocumentGuid.MenuV;
        }

        public override void CheckReport()
        {
            var isSilent = false;
            // The first row is skipped; the passive side starts at the first visible level-0 row
            // with text after it, so everything before it is the active side.
            var passivRowIndex = GetReport(this).ReportItems.FindIndex(1, item => item.IsVisible && item.Level == 0 && !string.IsNullOrEmpty(item.Text));
            // Requires at least two rows before the split; at index 1 or when no such row exists
            // (-1) the balance check is skipped and only earlier errors decide validity.
            if (passivRowIndex > 1)
            {
                var bilSumCurrentRows = GetReport(this).ReportItems.GetRange(0, passivRowIndex);
                var bilSumCurrentValues = GetSumDoubleValues(this, bilSumCurrentRows);
                // Absolute values are compared, so a side whose sum is stored negated still
                // matches its counterpart in magnitude.
                var bilSumCurrent = Math.Abs(bilSumCurrentValues[0]);

                var bilSumpreviousRows = GetReport(this).ReportItems.GetRange(passivRowIndex, GetReport(this).ReportItems.Count - passivRowIndex);
                var bilSumPreviuosValues = GetSumDoubleValues(this, bilSumpreviousRows);
                var bilSumPrevious = Math.Abs(bilSumPreviuosValues[0]);

                var suminDiffenz = Math.Abs(bilSumCurrent - bilSumPrevious);


                // An all-zero active total raises no warning, even if the passive side differs;
                // differences below one cent count as equal.
                if (bilSumCurrent >= 0.01)
                {
                    if (suminDiffenz >= 0.01)
                    {
                        // The format arguments are used out of order: {0} is the year, {1} the
                        // active total, {2} the passive total; the difference passed as {3} is not
                        // shown in the text.
                        errorMsg.Append(string.Format("Achtung: Bilanzsumme Vorjahr ({2}) stimmt nicht mit der Bilanzsumme Vorjahr ({1}) des vorherigen Jahresabschlusss ({0}) überein", GetReport(this).Year, FormatNumberValueToString(this, bilSumCurrent), FormatNumberValueToString(this, bilSumPrevious), FormatNumberValueToString(this, suminDiffenz)));
                    }
                }
            }

            // Any message collected before this point, not just the balance warning, marks the
            // report as silent and invalid.
            if (errorMsg.Length > 0)
            {
                isSilent = true;
                // During automatic generation the message box is suppressed, but the report is
                // still flagged.
                if (!IsAutoGeneration(this))
                {
                    SynMessageBox.ShowError(errorMsg.ToString(), ResourceManagerWrapper.SelectRessource(SupportedLanguage.Resources.MbErrortitle), SupportedLanguage.Resources.MbErrortout, SynMessageBoxIcons.Error);
                }
            }

            SetReportIsvalid(this, isSilent);
        }

        protected override void GenerateReport()
        {
            // The database context is disposed in the finally block, so changes are written only
            // if the whole generation reaches SaveChanges.
            var db = new WpSoftDatabase(GetDatabase());

            try
            {
                AddHeadline(this, HelperResource.CreateOveriewBilanz_AddItemToRowOverview, 1, 1);

                // The special items group may be absent, in which case sonderposten is null; it is
                // still passed to the passive-side step further down.
                var sonderposten = DocumentDictionary.FirstOrDefault(kv => kv.Key.DefaultGuid == WpDefaultDocumentGuid.SonderpostenBilanz).Value;
                if (sonderposten != null)
                {
                    if (sonderposten.Any())
                    {
                        AddIngangsetzungsAufwandToOverviewBilanz(sonderposten.Where(item => item.DefaultGuid == WpDefaultDocumentGuid.IngangsetzungsAufwand).ToList());
                    }
                }

                var currentOrdering = DocumentDictionary.Where(kv => kv.Key.MappingType == VirtualMappingType.Header)
                        .Select(kv => kv.Key)
                        .OrderBy(item => item.Zorder).ToList();

                AddDocumentsToOverviewBilanz(this, 1, 1, currentOrdering);

                bool sumsAreOK = true;

                var positions = DocumentDictionary.Where(kv => kv.Key.Level == 1)
                        .Select(kv => kv.Key)
                        .OrderBy(item => item.Zorder).ToList();
                var mappingTypes = positions.Select(item => item.MappingType).Distinct().ToList();

                foreach (var mappingType in mappingTypes)
                {
                    var documents = positions.Where(item => item.MappingType == mappingType).ToList();

                    if (mappingType == VirtualMappingType.AnlageVermoegen)
                    {
                        // The active sums are taken before and after adding fixed assets; a change
                        // of a cent or more in the current or previous column means the fixed
                        // asset block altered the totals, and that difference is stored under
                        // result index 1.
                        var anlageVermoegenValues = GetSumDoubleValues(this);

                        var anlageVermoegen = CurrentWpDocuments.FirstOrDefault(x => x.DefaultGuid == WpDefaultDocumentGuid.AnlageVermoegen);
                        if (anlageVermoegen != default(WpDocument))
                        {
                            AddDocumentToOverviewBilanz(this, anlageVermoegen, 1, 1, documents);
                        }

                        var anlageVermoegenValuesUpdated = GetSumDoubleValues(this);
                        var anlageVermoegenSumDifference = anlageVermoegenValuesUpdated[0] - anlageVermoegenValues[0];
                        var anlageVermoegenPreviousDifference = anlageVermoegenValuesUpdated[1] - anlageVermoegenValues[1];

                        if (Math.Abs(anlageVermoegenSumDifference) >= 0.01 || Math.Abs(anlageVermoegenPreviousDifference) >= 0.01)
                        {
                            sumsAreOK = false;
                            // The stored value is the current-year change minus the previous-year
                            // change, e.g. 120.00 and 20.00 give 100.00.
                            AddReportToResultSetAndSaveToDatabase(this, db, 1, anlageVermoegenSumDifference - anlageVermoegenPreviousDifference, null);
                        }
                    }
                    else if (mappingType == VirtualMappingType.UmlaufVermoegen)
                    {
                        var umlaufVermoegen = CurrentWpDocuments.FirstOrDefault(x => x.DefaultGuid == WpDefaultDocumentGuid.UmlaufVermoegen);
                        if (umlaufVermoegen != default(WpDocument))
                        {
                            AddDocumentToOverviewBilanz(this, umlaufVermoegen, 1, 1, documents);
                        }
                    }
                    else
                    {
                        // The active accrual group is shown as a single row only when exactly one
                        // child carries a non-zero amount (its own or its linked document's) and
                        // that child is the "other" accrual; otherwise it is expanded like any
                        // other document.
                        bool addRechnungsAbgrenzung = false;
                        var rechnungsAbgrenzung = documents.FirstOrDefault(x => WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktiv.Equals(x.DefaultGuid));
                        if (rechnungsAbgrenzung != null)
                        {
                            var children = CurrentWpDocuments.Where(x => x.ParentGuid.Equals(rechnungsAbgrenzung.Guid)
                                    && ((x.Amount.HasValue && Math.Abs(x.Amount.Value) > 0.0)
                                        || (x.LinkedDocument != null && x.LinkedDocument.Amount.HasValue && Math.Abs(x.LinkedDocument.Amount.Value) > 0.0)))
                                    .ToList();
                            if (children.Count == 1)
                            {
                                if (children.Any(x => WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktivSonstige.Equals(x.DefaultGuid)))
                                {
                                    addRechnungsAbgrenzung = true;
                                }
                            }
                        }

                        if (addRechnungsAbgrenzung)
                        {
                            ReportItem reportItem = GetReportItem(rechnungsAbgrenzung, 1, 1);
                            AddReportItemToResultSet(this, reportItem);
                            // Removing the group afterwards keeps it from being added a second
                            // time by the call below.
                            documents.RemoveAll(x => x.Guid == rechnungsAbgrenzung.Guid);
                        }

                        AddDocumentsToOverviewBilanz(this, 1, 1, documents);
                    }
                }

                // This first total feeds the active sum row; it is recomputed below from the rows
                // before the liabilities headline.
                m_bilanzsummen = GetSumDoubleValues(this);

                // Bilanzsumme Aktiv
                AddSumRow(this, "", 0, 1, m_bilanzsummen);

                if (!sumsAreOK)
                {
                    AddReportToResultSetAndSaveToDatabase(this, db, 2, null, null);
                }

                AddHeadline(this, HelperResource.CreateOveriewBilanz_SetSumCell, 1, 1);

                AddSonderpostenBilanzToOverviewBilanz(db, sonderposten);

                // The liabilities headline splits the rows into active and passive parts; if it is
                // missing or last, both lists stay empty and both totals come from empty lists.
                int passivIndex = GetReport(this).ReportItems.FindIndex(item => item.Level == 0 && item.Text.Equals(HelperResource.CreateOveriewBilanz_SetSumCell));
                var aktivItems = new List<ReportItem>();
                var passivItems = new List<ReportItem>();

                if (passivIndex > 0 && GetReport(this).ReportItems.Count > passivIndex)
                {
                    aktivItems = GetReport(this).ReportItems.GetRange(0, passivIndex);
                    passivItems = GetReport(this).ReportItems.GetRange(passivIndex, GetReport(this).ReportItems.Count - passivIndex);
                }
                else if (LOGGER.IsWarnEnabled)
                {
                    LOGGER.Warn("Headline of the liabilities could not be found in the report rows.");
                }

                m_bilanzsummen = GetSumDoubleValues(this, aktivItems);
                double[] passivSummen = GetSumDoubleValues(this, passivItems);

                AddSumRow(this, "", 0, 1, new double[] { passivSummen[0], passivSummen[1] });

                // The first empty level-0 sum row is rewritten with the sum of all rows above it,
                // which also overwrites the active totals used for the difference below.
                UpdateEmptySumRow();

                double difference = 0.0;
                // Differences smaller than one cent are stored as zero so rounding noise is not
                // reported as an imbalance.
                if (Math.Abs(m_bilanzsummen[0] - passivSummen[0]) >= 0.01)
                {
                    difference = m_bilanzsummen[0] - passivSummen[0];
                }

                double previousDifference = 0.0;
                if (Math.Abs(m_bilanzsummen[1] - passivSummen[1]) >= 0.01)
                {
                    previousDifference = m_bilanzsummen[1] - passivSummen[1];
                }

                AddReportToResultSetAndSaveToDatabase(this, db, 3, difference, previousDifference);
                AddReportToResultSetAndSaveToDatabase(this, db, 4, m_bilanzsummen[0], m_bilanzsummen[1]);

                db.SaveChanges();
                FinalizeReport(this);
            }
            finally
            {
                db?.Dispose();
            }
        }

        private void UpdateEmptySumRow()
        {
            List<ReportItem> rows = GetReport(this).ReportItems;
            // Matches the active total row added earlier; it has empty text, level 0 and sum level
            // 1, and the passive total row has the same shape but comes later, so FindIndex picks
            // the active one.
            int index = rows.FindIndex(item => item.Level == 0 && item.Text.Equals("") && item.SumLevel == 1);
            if (index >= 0)
            {
                List<ReportItem> rowsBefore = GetReport(this).ReportItems.GetRange(0, index);
                double[] sumBefore = GetSumDoubleValues(this, rowsBefore);
                ReportItem sumItem = GetReport(this).ReportItems.ElementAtOrDefault(index);
                sumItem.Cols0 = sumBefore[0];
                m_bilanzsummen[0] = sumBefore[0];
                sumItem.Cols1 = sumBefore[1];
                m_bilanzsummen[1] = sumBefore[1];
                // The item is removed and re-inserted at the same index after its values are
                // changed in place.
                GetReport(this).ReportItems.RemoveAt(index);
                GetReport(this).ReportItems.Insert(index, sumItem);
            }
        }

        protected override string GetNumbering(int level, int count, ReportItem item)
        {
            string numbering = String.Empty;
            if (item != null)
            {
                switch (level)
                {
                    case 0:
                        break;
                    case 1:
                        numbering = GetNumberingForBilanzViewModel(this, count, true);
                        break;
                    case 2:
                        // Level-2 rows are Arabic-numbered only for level-2 documents outside the
                        // equity group; equity children and rows without a document get Roman
                        // numerals.
                        if (item.Document != null && item.Document.Level == 2 &&
                            m_eigenkapitalDocuments.All(doc => doc.Guid != item.Document.Guid))
                        {
                            numbering = GetArabicNumbering(count);
                        }
                        else
                        {
                            numbering = GetRomanNumberForBilanzViewModel(this, count);
                        }
                        break;
                    case 3:
                        numbering = GetArabicNumbering(count);
                        break;
                    default:
                        // Any level above 3 aborts the report with an exception.
                        throw new Exception("ReportRowValue \"Level\" " + level + " could not be handled. Please check");
                }

            }

            // A trailing space separates a non-empty number from the row text; level-0 rows get no
            // number at all.
            if (!string.IsNullOrWhiteSpace(numbering))
            {
                numbering = numbering + ResourceStrings.CHAR_SPACE;
            }


            return numbering;
        }

        protected void filterSollvorgaben()
        {
            FilterCalculationGroups(this, WpDefaultDocumentGuid.Sollvorgaben);
        }
        protected void filterHaftungsverhaeltnisse()
        {
            FilterCalculationGroups(this, WpDefaultDocumentGuid.Haftungsverhaeltnisse);
        }

        protected void filterGuVpositionen()
        {
            FilterCalculationGroups(this, WpDefaultDocumentGuid.GuV);
        }

        protected void FilterAktiverUnterschiedsbetrag()
        {
            List<WpDocument> group = DocumentDictionary.FirstOrDefault(item => item.Key.DefaultGuid == WpDefaultDocumentGuid.Rueckstellungen).Value;

            WpDocument aktiverUnterschiedsbetrag = DocumentDictionary.FirstOrDefault(item => item.Key.DefaultGuid == WpDefaultDocumentSumGuid.AktiverUnterschiedsbetrag).Key;

            // An entered (not calculated) active difference amount is hidden only when both years
            // are below one cent; a calculated one is hidden unless the provisions group contains
            // pension provisions.
            if (aktiverUnterschiedsbetrag != null && !aktiverUnterschiedsbetrag.GetIsKalkuliert())
            {
                double? anlagenAValue = aktiverUnterschiedsbetrag.Amount;
                double? anlagenAPreviousAmount = aktiverUnterschiedsbetrag.PreviousAmount;

                if ((anlagenAValue == null || Math.Abs(anlagenAValue.Value) < 0.01)
                    && (anlagenAPreviousAmount == null || Math.Abs(anlagenAPreviousAmount.Value) < 0.01))
                {
                    FilterCalculationGroups(this, WpDefaultDocumentGuid.AktiverUnterschiedsbetrag);
                }
            }
            else
            {
                if (group == null || !group.Any(document => document.DefaultGuid == WpDefaultDocumentGuid.RueckstellungenFuerPensionen))
                {
                    FilterCalculationGroups(this, WpDefaultDocumentGuid.AktiverUnterschiedsbetrag);
                }
            }
        }

        protected override ReportItem GetReportItem(WpDocument _wpDocument, int _level, int _sumLevel)
        {
            ReportItem newReportItem = base.GetReportItem(_wpDocument, _level, _sumLevel);

            if (_wpDocument != null)
            {
                // Documents with sum type 1 have both columns negated so they add correctly into
                // the side totals.
                if (_wpDocument.SumType == 1 && newReportItem != null)
                {
                    double? updateValuePreviousYearDouble = newReportItem.Cols1;
                    if (updateValuePreviousYearDouble.IsNotNull())
                    {
                        newReportItem.Cols1 = updateValuePreviousYearDouble.Value * -1;
                    }

                    double? updateValueDouble = newReportItem.Cols0;
                    if (updateValueDouble.IsNotNull())
                    {
                        newReportItem.Cols0 = updateValueDouble.Value * -1;
                    }
                }
            }

            return newReportItem;
        }

        private void AddIngangsetzungsAufwandToOverviewBilanz(List<WpDocument> documents)
        {
            AddDocumentsToOverviewBilanz(this, 1, 1, documents);
        }

        private void AddReportItemsWithValueText(ReportItem item1, ReportItem item2, ReportItem item3)
        {
            if (item1 != null)
            {
                GetReport(this).ReportItems.Add(item1);

                if (item2 != null || item3 != null)
                {

                    string formattedValue = "";
                    string formattedPreviousValue = "";

                    if (item2 != null)
                    {
                        item2.IsReport = true;
                        GetReport(this).ReportItems.Add(item2);
                    }
                    if (item3 != null)
                    {
                        item3.IsReport = true;
                        GetReport(this).ReportItems.Add(item3);
                    }

                    // The extra value row is added only when the first item's document yields
                    // values; item2 and item3 are added as report rows regardless.
                    double?[] doublePos1 = GetDoubleValueFromObject(this, item1.Document);

                    if (doublePos1 != null)
                    {
                        ReportItem augmentedReportItem = AddMissingReportItem(this, "", item1.Level, item1.SumLevel);
                        augmentedReportItem.Cols0 = doublePos1[0];
                        augmentedReportItem.Cols1 = doublePos1[1];

                        if (item2 != null)
                        {
                            // A dash is used when only item2 has a value for a year; when only
                            // item3 does, the alternative or default text is used depending on the
                            // option.
                            if (item2.Cols0.HasValue && (item3 == null || !item3.Cols0.HasValue))
                            {
                                formattedValue = ResourceStrings.DASH_STRING;
                            }
                            if (item2.Cols1.HasValue && (item3 == null || !item3.Cols1.HasValue))
                            {
                                formattedPreviousValue = ResourceStrings.DASH_STRING;
                            }
                        }

                        if (item3 != null)
                        {
                            if (WpContext.Current.Settings.Options.UseAlternativeValueText == true)
                            {
                                if (item3.Cols0.HasValue && (item2 == null || !item2.Cols0.HasValue))
                                {
                                    formattedValue = ResourceStrings.ALTERNATIVE_VALUE_STRING;
                                }
                                if (item3.Cols1.HasValue && (item2 == null || !item2.Cols1.HasValue))
                                {
                                    formattedPreviousValue = ResourceStrings.ALTERNATIVE_VALUE_STRING;
                                }
                            }
                            else
                            {
                                if (item3.Cols0.HasValue && (item2 == null || !item2.Cols0.HasValue))
                                {
                                    formattedValue = ResourceStrings.DEFAULT_VALUE_STRING;
                                }
                                if (item3.Cols1.HasValue && (item2 == null || !item2.Cols1.HasValue))
                                {
                                    formattedPreviousValue = ResourceStrings.DEFAULT_VALUE_STRING;
                                }
                            }
                        }

                        StringBuilder ss1 = new StringBuilder(formattedValue);
                        int length1 = ss1.Length;
                        // When both years give the same text it is shown once; otherwise the
                        // previous-year text is appended, wrapped in division symbols only if a
                        // current-year text exists.
                        if (!formattedValue.Equals(formattedPreviousValue))
                        {
                            if (!string.IsNullOrWhiteSpace(formattedPreviousValue))
                            {
                                if (length1 > 0)
                                    ss1.Append(ResourceStrings.SYMBOL_DIVISION);
                                ss1.Append(formattedPreviousValue);
                                if (length1 > 0)
                                    ss1.Append(ResourceStrings.SYMBOL_DIVISION_END);
                            }
                        }
                        if (ss1.Length > 0)
                            augmentedReportItem.ValueText = ss1.ToString();
                        GetReport(this).ReportItems.Add(augmentedReportItem);
                    }
                }
            }
            else if (LOGGER.IsInfoEnabled)
                LOGGER.Info(ResourceStrings.WPID_8042141);
        }

        private void CheckBilanzgewinnItems(List<ReportItem> itemsList)
        {
            if (itemsList != null)
            {
                foreach (ReportItem reportItem in itemsList)
                {
                    if (reportItem != null)
                    {
                        bool containsItem = GetReport(this).ReportItems.Contains(reportItem);
                        if (containsItem)
                        {
                            if (reportItem.Document != null)
                            {
                                // The lookup result is never used, so this method has no effect on
                                // the report.
                                bool containsDocument = DocumentDictionary.ContainsKey(reportItem.Document);
                            }
                        }
                    }
                }
            }
        }

        private void AddGuVSumResult(WpSoftDatabase db, double value, double previousValue, bool? positive)
        {
            if (positive.IsNotNull())
            {
                int tmpGuvGuidSumIndex = 5;

                if (positive.Value)
                {
                    tmpGuvGuidSumIndex = 6;
                }
                else //negative
                {
                    tmpGuvGuidSumIndex = 7;
                }

                // Only positive amounts above one cent are stored; otherwise the result slot is
                // saved with no values.
                if (value > 0.01 || previousValue > 0.01)
                {
                    AddReportToResultSetAndSaveToDatabase(this, db, tmpGuvGuidSumIndex, value, previousValue);
                }
                else
                {
                    AddReportToResultSetAndSaveToDatabase(this, db, tmpGuvGuidSumIndex, null, null);
                }
            }
            else if (LOGGER.IsErrorEnabled)
            {
                LOGGER.Error(ResourceManagerWrapper.SelectRessource(SupportedLanguage.Resources.blancErrorGeneral));
            }

        }

        private void AddGewinnVerlustvortragValue(WpSoftDatabase db, double? value, double? previousValue)
        {

            StringBuilder sb = new StringBuilder();

            string formattedValue = ResourceStrings.DASH_STRING;
            if (value.IsNotNull())
            {
                // Amounts that round to less than one cent, including all negative amounts, are
                // shown as a dash.
                if (value.Value.RoundTo(2, MidpointRounding.AwayFromZero) >= 0.01)
                {
                    formattedValue = FormatNumberValueToString(value);
                }
            }

            sb.Append(formattedValue);

            string formattedPreviousValue = ResourceStrings.DASH_STRING;
            if (previousValue.IsNotNull())
            {
                if (previousValue.Value.RoundTo(2, MidpointRounding.AwayFromZero) >= 0.01)
                {
                    formattedPreviousValue = FormatNumberValueToString(previousValue);
                }
            }

            // When both years format the same, the text is written only once.
            if (!formattedPreviousValue.Equals(formattedValue))
            {
                sb.Append(formattedPreviousValue);
            }

            AddBilanzScetionValue(this, db, sb.ToString(), WpDefaultDocumentGuid.GewinnVerlustvortrag);
        }
    }
}
