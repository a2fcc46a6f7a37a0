/*
 * Builds the earnings-situation (Ertragslage) variant of the GuV report on top of GuVViewModel,
 * adding its own subtotal rows and checks. The constructor sets the silent and schema flags, trims
 * and extends the inherited report items, then resets the static positions. The overridden
 * Add*Part hooks share running results through fields: AddSecondPart sets arrayBetriebsergebnis,
 * AddFourthPart builds sumOtherTaxes from it, AddErgebnisGeschaeftstaetigkeit turns that into
 * ergebnisGewoehnlicheGeschaeftstaetigkeit, and AddSixthPart uses that for the annual result, so
 * the hooks have to run in that order. Differences between stored calculated values and these
 * running sums are gathered in debugStringBuilder and shown as one warning at the end of
 * AddSixthPart unless IsSilent is set. CheckReport separately checks positive and negative
 * document amounts against the annual result.
 */
using Holders;
using LinqToDB;
using ReportGenerator.ReportModels;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.ReportViewModels;

namespace ReportGenerator.ReportViewModels
{
    public partial class ErtragslageViewModel : GuVViewModel
    {
        /// <summary>
        /// Running sums read right after the base first part; like every array from
        /// GuVsumGetSumPreviousPosition here, index 0 is the current year and index 1 the previous
        /// year.
        /// </summary>
        private double[] sumPreviousPosition;
        /// <summary>
        /// Snapshot of the running sums after the second part; AddFourthPart adds the expense
        /// limits to it, so AddSecondPart has to run before AddFourthPart.
        /// </summary>
        private double[] arrayBetriebsergebnis;
        /// <summary>
        /// Set in AddFourthPart only inside its index check; AddErgebnisGeschaeftstaetigkeit reads
        /// both elements, so that branch has to have run before it.
        /// </summary>
        private double[] sumOtherTaxes;

        /// <summary>
        /// Takes both the silent flag and the Micro-BilG schema flag from embedded defaults.
        /// </summary>
        public ErtragslageViewModel(Jahresabschluss _jap)
            : this(_jap, EmbeddedData.ReadInt32(3868) != 0, EmbeddedData.ReadInt32(3872) != 0)
        {
        }

        /// <summary>
        /// Keeps the caller's silent flag and takes only the schema flag from the embedded default.
        /// </summary>
        public ErtragslageViewModel(Jahresabschluss _jap, bool isSilent)
            : this(_jap, isSilent, EmbeddedData.ReadInt32(3876) != 0)
        {
        }

        /// <summary>
        /// Collects mismatch messages from AddErgebnisGeschaeftstaetigkeit and AddSixthPart; the
        /// text is shown only at the end of AddSixthPart.
        /// </summary>
        private StringBuilder debugStringBuilder = new StringBuilder();

        /// <summary>
        /// The flags are stored before the Guv* calls run, so those calls and the later hooks see
        /// the values passed in here.
        /// </summary>
        public ErtragslageViewModel(Jahresabschluss _jap, bool isSilent, bool isMicroBilSchemaG)
            : base(_jap)
        {
            IsSilent = isSilent;

            // Is Micro-BilG-Schema
            IsMicroBilGSchema = isMicroBilSchemaG;

            // Items flagged as IsSuchergebnisRoot are dropped before the level order is adjusted
            // and the internal balance items are added.
            Report.ReportItems.RemoveAll(item => item.IsSuchergebnisRoot);

            // Level order is adjusted before the internal balance items are appended.
            GuVAdjustLevelOrderInternalBilanz();
            GuVAddInternalBilanz();
            // The micro-balance items are added only when IsMicroBilGSchemaPositionenKorrigieren
            // returns true.
            if (IsMicroBilGSchemaPositionenKorrigieren())
                GuVAddInternalMikroBilanz();

            // Drops only calculation-parent items whose LevelOrder and LabelLevel both match the
            // embedded values; other calculation parents stay.
            Report.ReportItems.RemoveAll(item => item.IsCalculationParent
                                      && item.LevelOrder == EmbeddedData.ReadInt32(119792)
                                      && item.LabelLevel == EmbeddedData.ReadInt32(119796));

            // reset ArrayStaticPositions
            ResetArrayStaticPositions();
        }

        /// <summary>
        /// Read in AddSixthPart, where it gates the extra subtotal row together with the year-end
        /// date.
        /// </summary>
        protected override bool IsIndividual => WpContext.Current.IsGuvIndividual;

        /// <summary>
        /// Method is IsMicroBilGSchemaVef
        /// </summary>
        private bool IsMicroBilGSchemaVef
        {
            get
            {
                // A stored annual-report setting takes precedence over the embedded default; if
                // the key exists but holds null, GetValueOrDefault turns it into false.
                if (ReportSettings.Current.Contains(StringPool.ReadPackedString(5329), SettingScope.AnnualReport))
                {
                    // The cast needs the stored object to be a bool or null; any other type throws
                    // InvalidCastException.
                    bool? value = (bool?)ReportSettings.Current.GetValue(StringPool.ReadPackedString(5329), SettingScope.AnnualReport);
                    return value.GetValueOrDefault();
                }
                // Fallback when the setting key is absent.
                return EmbeddedData.ReadInt32(3028) != 0;
            }
        }

        /// <summary>
        /// Method is TEUR
        /// </summary>
        protected override bool IsTeur
        {
            get
            {
                // Same lookup pattern as IsMicroBilGSchemaVef, with its own key and embedded
                // default.
                if (ReportSettings.Current.Contains(StringPool.ReadPackedString(5376), SettingScope.AnnualReport))
                {
                    bool? value = (bool?)ReportSettings.Current.GetValue(StringPool.ReadPackedString(5376), SettingScope.AnnualReport);
                    return value.GetValueOrDefault();
                }
                return EmbeddedData.ReadInt32(3032) != 0;
            }
        }

        /// <summary>
        /// Method is AddFirstPart
        /// </summary>
        protected override void AddFirstPart(WpSoftDatabase db)
        {
            // The base part is added first, so the sums read next already include its items.
            base.AddFirstPart(db);

            // Kept in a field; it is also the value recorded for the revenue line below.
            sumPreviousPosition = GuVsumGetSumPreviousPosition();

            // Summe der Umsatzerlöse
            if (Report.ReportItems != null)
            {
                // Only items without an empty label are counted; the revenue sum is recorded only
                // when this count is above the embedded threshold.
                var hasPositions = Report.ReportItems.Count(item => !item.WithEmptyLabel) > EmbeddedData.ReadInt32(3092);

                if (hasPositions)
                {
                    // Pointer to summenDocument
                    if (!IsMicroBilGSchemaVef)
                    {
                        // The label defaults to the German text below and is replaced by the
                        // document's Position2 when that document exists and Position2 is not
                        // empty; the same pattern recurs for each summary label in this class.
                        var umsatzErloese_betriebsLeistung = CurrentWpDocuments.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.GesamteEigeneLeistungen);
                        string umsatzerlose_umsatzerloes = "1. Umsatzerlöse";

                        if (umsatzErloese_betriebsLeistung != null)
                        {
                            // Under the Micro-BilG schema setting none of this runs, so no revenue
                            // entry is added to the summen list.
                            if (!string.IsNullOrEmpty(umsatzErloese_betriebsLeistung.Position2))
                            {
                                umsatzerlose_umsatzerloes = umsatzErloese_betriebsLeistung.Position2;
                            }
                        }

                        // Update summenlist for later caluations
                        AddOrUpdateSummenList(umsatzerlose_umsatzerloes, EmbeddedData.ReadInt32(3096), EmbeddedData.ReadInt32(3100), sumPreviousPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Method is AddSecondPart
        /// </summary>
        protected override void AddSecondPart(List<WpDocument> secondPart)
        {
            // Betriebsleistung
            GuVAddPart(EmbeddedData.ReadInt32(3104), EmbeddedData.ReadInt32(3108), secondPart);

            // Betriebsergebnis
            double[] previousPosition = GuVsumGetSumPreviousPosition();
            // Only the first two elements are copied into a new array; this snapshot is the base
            // that AddFourthPart extends with the expense limits.
            arrayBetriebsergebnis = new double[2] { previousPosition[0], previousPosition[1] };

            // Pointer to summenDocument
            if (!IsMicroBilGSchemaVef)
            {
                // The Betriebsleistung entry gets the snapshot taken above.
                var betriebsErgebnis_BetriebsLeistung = CurrentWpDocuments.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.Betriebsleistung);

                string betriebsLeistung = "2. Betriebsleistung";

                if (betriebsErgebnis_BetriebsLeistung != null)
                {
                    if (!string.IsNullOrEmpty(betriebsErgebnis_BetriebsLeistung.Position2))
                    {
                        betriebsLeistung = betriebsErgebnis_BetriebsLeistung.Position2;
                    }
                }

                // Update summenlist for later caluations
                AddOrUpdateSummenList(betriebsLeistung, EmbeddedData.ReadInt32(3132), EmbeddedData.ReadInt32(3136), arrayBetriebsergebnis);
            }
        }

        /// <summary>
        /// Method is AddThirdPart
        /// </summary>
        protected override void AddThirdPart(List<WpDocument> thirdPart)
        {
            // Adds the third part without taking a sum snapshot; its effect shows up in the sums
            // read by later parts.
            GuVAddPart(EmbeddedData.ReadInt32(3140), EmbeddedData.ReadInt32(3144), thirdPart);
        }

        /// <summary>
        /// Method is AddFourthPart
        /// </summary>
        protected override void AddFourthPart()
        {
            // Finds the first item built from the Betriebsleistung document whose name differs
            // from the default label, ignoring case; FindIndex returns -1 when there is none.
            int positionIndex6 = Report.ReportItems.FindIndex(item => !string.Equals(item.Name, "2. Betriebsleistung", StringComparison.OrdinalIgnoreCase)
                                                           && item.WpDocument != null
                                                           && item.WpDocument.WpDefaultDocumentId == WpDefaultDocumentGuid.Betriebsleistung);

            // Only Abschreibungen documents at the embedded level are taken.
            List<WpDocument> abschreibungen = GetDocumentsFromDictionary(entry => entry.Key.Level == EmbeddedData.ReadInt32(119924)
                                                                                  && entry.Key.WpDefaultDocumentId == WpDefaultDocumentGuid.Abschreibungen);
            GuVAddPart(EmbeddedData.ReadInt32(3148), EmbeddedData.ReadInt32(3152), abschreibungen);

            // IsSecondDocumentGroup picks the documents for the second group, which are added
            // right after the depreciation.
            List<WpDocument> secondGroup = GetDocumentsFromDictionary(IsSecondDocumentGroup);
            GuVAddPart(EmbeddedData.ReadInt32(3156), EmbeddedData.ReadInt32(3160), secondGroup);

            // After both groups are added, the item count marks the end of the range that is
            // summed below.
            int positionIndex7 = Report.ReportItems.Count;

            if (positionIndex7 >= positionIndex6)
            {
                // Calculate
                var calcValuesNachSteuern = Report.ReportItems.GetRange(positionIndex6 + EmbeddedData.ReadInt32(3164), positionIndex7 - positionIndex6 - EmbeddedData.ReadInt32(3168));
                // The range starts at positionIndex6 plus one embedded offset, and its length is
                // positionIndex7 minus positionIndex6 minus another embedded offset;
                // GetSumPositionBegrenzungswerte returns per-year sums over those items.
                double[] sumPositionBegrenzungswerte = GetSumPositionBegrenzungswerte(calcValuesNachSteuern);

                // Operating result per year: snapshot plus limits; e.g. arrayBetriebsergebnis
                // {1000, 900} and limits {-300, -250} give {700, 650}.
                sumOtherTaxes = new double[2] { arrayBetriebsergebnis[0] + sumPositionBegrenzungswerte[0], arrayBetriebsergebnis[1] + sumPositionBegrenzungswerte[1] };

                // Pointer to summenDocument
                if (!IsMicroBilGSchemaVef)
                {
                    // The expense row gets the limit sums alone, while the Betriebsergebnis row
                    // further down gets sumOtherTaxes.
                    var betriebsErgebnis_aufwendungenBetriebsLeistung = CurrentWpDocuments.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.AufwendungenBetriebsleistung);
                    string aufwendungenBetriebsLeistung = "4. Aufwendungen Betriebsleistung";
                    if (betriebsErgebnis_aufwendungenBetriebsLeistung != null)
                    {
                        if (!string.IsNullOrEmpty(betriebsErgebnis_aufwendungenBetriebsLeistung.Position2))
                        {
                            aufwendungenBetriebsLeistung = betriebsErgebnis_aufwendungenBetriebsLeistung.Position2;
                        }
                    }

                    // Update summenlist for later caluations
                    AddOrUpdateSummenList(aufwendungenBetriebsLeistung, EmbeddedData.ReadInt32(3200), EmbeddedData.ReadInt32(3204), sumPositionBegrenzungswerte);

                    // Same label lookup as above, this time for the Betriebsergebnis document.
                    var betriebsErgebnis_BetriebsErgebnis = CurrentWpDocuments.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.BetriebsErgebnis);
                    string betriebsErgebnis = "3. Betriebsergebnis";
                    if (betriebsErgebnis_BetriebsErgebnis != null)
                    {
                        if (!string.IsNullOrEmpty(betriebsErgebnis_BetriebsErgebnis.Position2))
                        {
                            betriebsErgebnis = betriebsErgebnis_BetriebsErgebnis.Position2;
                        }
                    }

                    // Recorded only when the Micro-BilG setting is off, although sumOtherTaxes is
                    // set either way.
                    AddOrUpdateSummenList(betriebsErgebnis, EmbeddedData.ReadInt32(3208), EmbeddedData.ReadInt32(3212), sumOtherTaxes);
                }
            }
        }

        /// <summary>
        /// Method is AddErgebnisGeschaeftstaetigkeit
        /// </summary>
        protected override void AddErgebnisGeschaeftstaetigkeit(WpSoftDatabase db)
        {
            // Snapshot taken before the three groups below, so their combined effect can be
            // isolated afterwards.
            double[] sumPreviousFourthPosition = GuVsumGetSumPreviousPosition();

            List<WpDocument> eigeneLeistungen = GetDocumentsFromDictionary(IsEigeneLeistungenGroup);
            GuVAddPart(EmbeddedData.ReadInt32(3216), EmbeddedData.ReadInt32(3220), eigeneLeistungen);

            List<WpDocument> sonstigeZinsErtraege = GetDocumentsFromDictionary(entry => entry.Key.Level == EmbeddedData.ReadInt32(119988)
                                                                                        && entry.Key.WpDefaultDocumentId == WpDefaultDocumentGuid.SonstigerZinsErtrag);
            GuVAddPart(EmbeddedData.ReadInt32(3224), EmbeddedData.ReadInt32(3228), sonstigeZinsErtraege);

            // IsErgebnisGroup picks the last of the three groups added before the result is
            // computed.
            List<WpDocument> ergebnisDocuments = GetDocumentsFromDictionary(IsErgebnisGroup);
            GuVAddPart(EmbeddedData.ReadInt32(3232), EmbeddedData.ReadInt32(3236), ergebnisDocuments);

            // Ergebnis der gewöhnlichen Geschäftstätigkeit
            double[] sumPositionBilanzValues = GuVsumGetSumPreviousPosition();
            // Per year: (sum after the groups − sum before) + sumOtherTaxes; e.g. before {5000,
            // 4000}, after {5200, 4100} and sumOtherTaxes {700, 650} give {900, 750}; AddSixthPart
            // reads this field.
            ergebnisGewoehnlicheGeschaeftstaetigkeit = new double[2]
            {
                sumPositionBilanzValues[0] - sumPreviousFourthPosition[0] + sumOtherTaxes[0],
                sumPositionBilanzValues[1] - sumPreviousFourthPosition[1] + sumOtherTaxes[1]
            };

            if (!IsMicroBilGSchemaVef)
            {
                // The item comes with the stored calculated value, if any, so it can be compared
                // with the computed result before being overwritten.
                var reportItem = ReportItemHelper(EmbeddedData.ReadInt32(3276), EmbeddedData.ReadInt32(3280), EmbeddedData.ReadInt32(3284));
                reportItem.IsBold = EmbeddedData.ReadInt32(3288) != 0;

                if (WpContext.Current.CurrentJahresabschluss.JahresEndeMonat.HasValue)
                {
                    DateTime _jahresEndeDate = WpContext.Current.CurrentJahresabschluss.JahresEndeMonat.Value;
                    DateTime _date23 = new DateTime(EmbeddedData.ReadInt32(3292), EmbeddedData.ReadInt32(3296), EmbeddedData.ReadInt32(3300));
                    // The comparison runs only for year ends strictly after the embedded date.
                    if (_jahresEndeDate.Date > _date23)
                    {
                        if (reportItem.CurrentYearValue.HasValue)
                        {
                            // The stored value is compared with the computed value times an
                            // embedded factor; a difference at or above the tolerance adds a
                            // message but does not stop the report.
                            if (Math.Abs(reportItem.CurrentYearValue.Value - ergebnisGewoehnlicheGeschaeftstaetigkeit[0] * EmbeddedData.ReadDouble(3308)) >= EmbeddedData.ReadDouble(3316))
                            {
                                debugStringBuilder.Append(StringPool.ReadPackedString(5962));
                                debugStringBuilder.Append("value out of range [" + reportItem.CurrentYearValue.ToString() + " <-> " + ergebnisGewoehnlicheGeschaeftstaetigkeit[0].ToString() + "]\n");
                            }
                        }

                        if (reportItem.PreviousYearValue.HasValue)
                        {
                            if (Math.Abs(reportItem.PreviousYearValue.Value - ergebnisGewoehnlicheGeschaeftstaetigkeit[1] * EmbeddedData.ReadDouble(3356)) >= EmbeddedData.ReadDouble(3364))
                            {
                                debugStringBuilder.Append(StringPool.ReadPackedString(6116) + reportItem.PreviousYearValue.ToString() + " <-> " + ergebnisGewoehnlicheGeschaeftstaetigkeit[1].ToString() + "]\n");
                            }
                        }
                    }
                }

                // The computed values replace the stored ones whether or not a mismatch was
                // logged.
                reportItem.CurrentYearValue = ergebnisGewoehnlicheGeschaeftstaetigkeit[0];
                reportItem.PreviousYearValue = ergebnisGewoehnlicheGeschaeftstaetigkeit[1];

                AddReportItem(reportItem);
            }
        }

        /// <summary>
        /// Method is AddFifthPart
        /// </summary>
        protected override void AddFifthPart(WpSoftDatabase db)
        {
            // The item's values come from the stored calculated value for this position.
            var reportItem = ReportItemHelper(EmbeddedData.ReadInt32(3408), EmbeddedData.ReadInt32(3412), EmbeddedData.ReadInt32(3416));

            // With no stored value for either year the row is left out, and sumExtraOrdinaryProfit
            // keeps whatever value it had.
            if (!reportItem.CurrentYearValue.HasValue && !reportItem.PreviousYearValue.HasValue)
            {
                return;
            }

            if (reportItem.CurrentYearValue.HasValue)
            {
                // Each year that has a value is scaled by an embedded factor; the previous year
                // uses an integer factor.
                reportItem.CurrentYearValue = reportItem.CurrentYearValue.Value * EmbeddedData.ReadDouble(3420);
            }

            if (reportItem.PreviousYearValue.HasValue)
            {
                reportItem.PreviousYearValue = reportItem.PreviousYearValue * EmbeddedData.ReadInt32(3428);
            }

            // A year without a value enters the sum array as 0; AddSixthPart adds these values to
            // the annual result.
            sumExtraOrdinaryProfit = new double[2] { reportItem.CurrentYearValue.GetValueOrDefault(), reportItem.PreviousYearValue.GetValueOrDefault() };
            AddReportItem(reportItem);
        }

        /// <summary>
        /// Method is AddSixthPart
        /// </summary>
        protected override void AddSixthPart(WpSoftDatabase db)
        {
            // Snapshot before the sixth and seventh parts, used to isolate their combined effect
            // on the annual result.
            double[] sumBefore = GuVsumGetSumPreviousPosition();

            List<WpDocument> sixthPart = GetDocumentsFromDictionary(IsSixthPartGroup);
            // Documents matching the seventh-part test are removed here, so they are added only
            // with the seventh part.
            sixthPart.RemoveAll(IsSeventhPartDocument);
            GuVAddPart(EmbeddedData.ReadInt32(3444), EmbeddedData.ReadInt32(3448), sixthPart);

            if (!IsMicroBilGSchemaVef)
            {
                if (WpContext.Current.CurrentJahresabschluss.JahresEndeMonat.HasValue)
                {
                    DateTime _jahresEndeDate2 = WpContext.Current.CurrentJahresabschluss.JahresEndeMonat.Value;
                    DateTime _date23 = new DateTime(EmbeddedData.ReadInt32(3452), EmbeddedData.ReadInt32(3456), EmbeddedData.ReadInt32(3460));
                    // The extra subtotal row is added only for individual GuV and a year end on or
                    // after the embedded date, and only when the Micro-BilG setting is off.
                    if (_jahresEndeDate2.Date >= _date23 && IsIndividual)
                    {
                        double[] sumCurrent = GuVsumGetSumPreviousPosition();
                        // The row shows the running sums right after the sixth part.
                        ReportItem reportItem = ReportItemHelper(EmbeddedData.ReadInt32(3464), EmbeddedData.ReadInt32(3468), EmbeddedData.ReadInt32(3472));
                        reportItem.IsBold = EmbeddedData.ReadInt32(3476) != 0;
                        reportItem.CurrentYearValue = sumCurrent[0];
                        reportItem.PreviousYearValue = sumCurrent[1];

                        if (Math.Abs(reportItem.CurrentYearValue.Value - sumCurrent[0]) >= EmbeddedData.ReadDouble(3492))
                        {
                            debugStringBuilder.Append(StringPool.ReadPackedString(6143));
                            debugStringBuilder.Append("value out of range [" + reportItem.CurrentYearValue.ToString() + " <-> " + sumCurrent[0].ToString() + "]\n");
                        }

                        if (Math.Abs(reportItem.PreviousYearValue.Value - sumCurrent[1]) >= EmbeddedData.ReadDouble(3532))
                        {
                            debugStringBuilder.Append(StringPool.ReadPackedString(6116) + reportItem.PreviousYearValue.ToString() + " <-> " + sumCurrent[1].ToString() + "]\n");
                        }

                        AddReportItem(reportItem);
                    }
                }
            }

            List<WpDocument> seventhPart = GetDocumentsFromDictionary(IsSeventhPartGroup);
            // Documents for which IsCountedDocument returns true are dropped from the seventh part
            // before it is added.
            seventhPart.RemoveAll(IsCountedDocument);
            GuVAddPart(EmbeddedData.ReadInt32(3568), EmbeddedData.ReadInt32(3572), seventhPart);

            double[] sumPositionBilanzValues = GuVsumGetSumPreviousPosition();

            // Annual result per year: (sum after − sumBefore) + ordinary result, plus
            // extraordinary profit when set; e.g. 8600 − 9000 + 900 + 50 = 550.
            double v0 = sumPositionBilanzValues[0] - sumBefore[0] + ergebnisGewoehnlicheGeschaeftstaetigkeit[0];
            if (sumExtraOrdinaryProfit != null)
            {
                v0 += sumExtraOrdinaryProfit[0];
            }

            double v1 = sumPositionBilanzValues[1] - sumBefore[1] + ergebnisGewoehnlicheGeschaeftstaetigkeit[1];
            if (sumExtraOrdinaryProfit != null)
            {
                v1 += sumExtraOrdinaryProfit[1];
            }

            // The result row is created from the annual surplus or deficit document in
            // DocumentDictionary.
            var jahresueberschuss = DocumentDictionary.FirstOrDefault(entry => entry.Key.WpDefaultDocumentId == WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV);
            ReportItem resultItem = CreateReportItem(jahresueberschuss.Key, EmbeddedData.ReadInt32(3608), EmbeddedData.ReadInt32(3612));

            // Under the Micro-BilG setting the computed v0 and v1 are not applied, and the row
            // keeps the values CreateReportItem gave it.
            if (!IsMicroBilGSchemaVef)
            {
                if (resultItem.CurrentYearValue.HasValue)
                {
                    if (Math.Abs(resultItem.CurrentYearValue.Value - v0) >= EmbeddedData.ReadDouble(3616))
                    {
                        debugStringBuilder.Append(StringPool.ReadPackedString(6190));
                        debugStringBuilder.Append("value out of range [" + resultItem.CurrentYearValue.ToString() + " <-> " + v0.ToString() + "]\n");
                    }
                }
                // The computed value replaces the stored one after the comparison.
                resultItem.CurrentYearValue = v0;

                if (resultItem.PreviousYearValue.HasValue)
                {
                    if (Math.Abs(resultItem.PreviousYearValue.Value - v1) >= EmbeddedData.ReadDouble(3648))
                    {
                        debugStringBuilder.Append(StringPool.ReadPackedString(6116) + resultItem.PreviousYearValue.ToString() + " <-> " + v1.ToString() + "]\n");
                    }
                }
                resultItem.PreviousYearValue = v1;
            }

            AddReportItem(resultItem);
            // Summen are calculated only after the result row has been added, so the summen list
            // entries recorded by the earlier parts are complete by now.
            CalculateSummen();

            if (!IsSilent)
            {
                // The collected messages are shown only when the text is longer than the embedded
                // threshold and the model is not silent.
                if (debugStringBuilder.Length > EmbeddedData.ReadInt32(3680))
                {
                    SynMessageBox.Show(debugStringBuilder.ToString(), StringPool.ReadPackedString(1622), WindowHelper.GetActiveWindow(), SynMessageBoxIcons.Warning);
                }
            }
        }

        /// <summary>
        /// Picks a label from the position code; for an unknown code the label stays empty, and for
        /// the after-tax result it uses the document's Position2 when set.
        /// </summary>
        private ReportItem ReportItemHelper(int _valueShowForPosition, int _position0, int _position1)
        {
            string label = "";

            if (_valueShowForPosition == EmbeddedData.ReadInt32(3688))
            {
                label = StringPool.ReadPackedString(6251);
            }
            else if (_valueShowForPosition == EmbeddedData.ReadInt32(3692))
            {
                label = StringPool.ReadPackedString(6304);
            }
            else if (_valueShowForPosition == EmbeddedData.ReadInt32(3696))
            {
                label = "13. Ergebnis nach Steuern";
                var nachSteuern = CurrentWpDocuments.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.ErgebnisNachSteuern);
                if (nachSteuern != null)
                {
                    if (!string.IsNullOrEmpty(nachSteuern.Position2))
                    {
                        label = nachSteuern.Position2;
                    }
                }
            }

            ReportItem reportItem = CreateReportItem(label, _position0, _position1);
            // CurrentYearValue is copied even when it is null, while PreviousYearValue is set only
            // when a previous value exists; with no calculated value both stay as CreateReportItem
            // left them.
            CalculatedValue calculatedValue = Jahresabschluss.GetCalculatedValue(_valueShowForPosition);
            if (calculatedValue != null)
            {
                reportItem.CurrentYearValue = calculatedValue.CurrentValue;
                if (calculatedValue.PreviousValue.HasValue)
                {
                    reportItem.PreviousYearValue = calculatedValue.PreviousValue;
                }
            }

            return reportItem;
        }

        /// <summary>
        /// With account import the root is the account-import Ertragslage document and the base
        /// logic is skipped.
        /// </summary>
        protected override void SetRootGuid()
        {
            if (IsAccountImport)
            {
                RootGuid = WpDefaultDocumentGuid.AccountImportingErtragslage;
                return;
            }

            base.SetRootGuid();
        }

        /// <summary>
        /// Sums the absolute amounts of positive and of negative document amounts, counting only
        /// non-calculation-parent items that have a document, a current-year value and an amount,
        /// and compares their difference with the annual result.
        /// </summary>
        public override void CheckReport()
        {
            bool isValid = EmbeddedData.ReadInt32(3700) != 0;

            double positiveSum = Math.Abs(Report.ReportItems
                .Where(item => item.WpDocument != null
                               && item.CurrentYearValue.HasValue
                               && item.WpDocument.Betrag.HasValue
                               && item.WpDocument.Betrag.Value > EmbeddedData.ReadDouble(120100)
                               && !item.IsCalculationParent)
                .Sum(item => Math.Abs(item.WpDocument.Betrag.Value)));

            double negativeSum = Math.Abs(Report.ReportItems
                .Where(item => item.WpDocument != null
                               && item.CurrentYearValue.HasValue
                               && item.WpDocument.Betrag.HasValue
                               && item.WpDocument.Betrag.Value < EmbeddedData.ReadDouble(120116)
                               && !item.IsCalculationParent)
                .Sum(item => Math.Abs(item.WpDocument.Betrag.Value)));

            double difference = Math.Abs(negativeSum - positiveSum);
            // Embedded fallback, used when no result item is found or its document has no amount.
            double expected = EmbeddedData.ReadDouble(3704);

            // The result item is looked up by a different document id depending on
            // IsAccountImport.
            ReportItem resultItem = null;
            if (IsAccountImport)
            {
                resultItem = Report.ReportItems.FirstOrDefault(item => item.WpDocument != null
                                                            && WpDefaultDocumentGuid.AccountImportingErtragslageJahresueberschuss.Equals(item.WpDocument.WpDefaultDocumentId));
            }
            else
            {
                resultItem = Report.ReportItems.FirstOrDefault(item => item.WpDocument != null
                                                            && WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV.Equals(item.WpDocument.WpDefaultDocumentId));
            }

            if (resultItem != null)
            {
                // The lookup predicate requires a document, so WpDocument is not null here.
                if (resultItem.WpDocument.Betrag.HasValue)
                {
                    expected = Math.Abs(resultItem.WpDocument.Betrag.Value);
                }
            }

            // E.g. positive 12000 and negative 11500 give a difference of 500; with an expected
            // 500 the check passes, and any gap at or above the tolerance marks the report
            // invalid.
            if (Math.Abs(Math.Abs(negativeSum - positiveSum) - expected) >= EmbeddedData.ReadDouble(3712))
            {
                // A mismatch counts only when at least one of the two sums reaches its embedded
                // threshold.
                if (positiveSum >= EmbeddedData.ReadDouble(3720) || negativeSum >= EmbeddedData.ReadDouble(3728))
                {
                    isValid = EmbeddedData.ReadInt32(3736) != 0;
                    if (!IsSilent)
                    {
                        // The warning lists the positive sum, the negative sum and their
                        // difference, with an extra part for account import.
                        string message = StringPool.ReadPackedString(6436)
                                         + (IsAccountImport ? StringPool.ReadPackedString(6445) : string.Empty)
                                         + StringPool.ReadPackedString(6472)
                                         + FormatValue(positiveSum)
                                         + StringPool.ReadPackedString(6634)
                                         + FormatValue(negativeSum)
                                         + StringPool.ReadPackedString(6653)
                                         + FormatValue(difference)
                                         + StringPool.ReadPackedString(6678);
                        SynMessageBox.Show(message, StringPool.ReadPackedString(1622), WindowHelper.GetActiveWindow(), SynMessageBoxIcons.Warning);
                    }
                }
            }

            // The report is marked invalid even in silent mode; only the message box is
            // suppressed.
            ReportIsValid = isValid;
        }

    }
}
