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
    // Kept out of the build: nothing calls these members; they need report helpers that exist nowhere (AddReportToResultSet*,
    // AddHeadline, AddSumRow, GetSumDoubleValues, ReportItem.Document/Amount/Cols0/Cols1, WpDocument.DefaultGuid/LinkedDocument).
    public partial class BilanzViewModel
    {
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
            // With no matching key, FirstOrDefault yields a default pair, so group is null here.
            // The pension check below then hides the difference amount.
            List<WpDocument> group = DocumentDictionary.FirstOrDefault(item => item.Key.DefaultGuid == WpDefaultDocumentGuid.Rueckstellungen).Value;

            WpDocument aktiverUnterschiedsbetrag = DocumentDictionary.FirstOrDefault(item => item.Key.DefaultGuid == WpDefaultDocumentSumGuid.AktiverUnterschiedsbetrag).Key;

            // An entered (not calculated) active difference amount is hidden only when both years
            // are below one cent; a calculated one is hidden unless the provisions group contains
            // pension provisions.
            if (aktiverUnterschiedsbetrag != null && !aktiverUnterschiedsbetrag.GetIsKalkuliert())
            {
                double? anlagenAValue = aktiverUnterschiedsbetrag.Amount;
                double? anlagenAPreviousAmount = aktiverUnterschiedsbetrag.PreviousAmount;

                // The comparison is strict, so exactly 0.01 in either year keeps the row visible.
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

        private void AddReportItemsWithValueText(ReportItem item1, ReportItem item2, ReportItem item3)
        {
            // Without a first item nothing is added. item2 and item3 are dropped too and only an
            // info line is logged.
            if (item1 != null)
            {
                GetReport(this).ReportItems.Add(item1);

                if (item2 != null || item3 != null)
                {

                    string formattedValue = "";
                    string formattedPreviousValue = "";

                    if (item2 != null)
                    {
                        // item2 is flagged as a report row before it is added, and item3 below is
                        // handled the same way.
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
                        // Index 0 holds the current year and index 1 the previous year, matching
                        // Cols0 and Cols1.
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
                            // Only an explicit true selects the alternative text. Any other
                            // setting falls back to the default text.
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
                            // A whitespace-only previous-year text is not appended. For example,
                            // "-" for the current year and the default text for the previous year
                            // gives "-" + SYMBOL_DIVISION + default + SYMBOL_DIVISION_END. An
                            // empty current year gives the default text alone.
                            if (!string.IsNullOrWhiteSpace(formattedPreviousValue))
                            {
                                if (length1 > 0)
                                    ss1.Append(ResourceStrings.SYMBOL_DIVISION);
                                ss1.Append(formattedPreviousValue);
                                if (length1 > 0)
                                    ss1.Append(ResourceStrings.SYMBOL_DIVISION_END);
                            }
                        }
                        // If both texts are empty, ValueText is left as it was rather than set to
                        // an empty string.
                        if (ss1.Length > 0)
                            augmentedReportItem.ValueText = ss1.ToString();
                        GetReport(this).ReportItems.Add(augmentedReportItem);
                    }
                }
            }
            else if (LOGGER.IsInfoEnabled)
                LOGGER.Info(ResourceStrings.WPID_8042141);
        }

        private void AddGuVSumResult(WpSoftDatabase db, double value, double previousValue, bool? positive)
        {
            if (positive.IsNotNull())
            {
                int tmpGuvGuidSumIndex = 5;

                // A positive result goes to slot 6 and a negative one to slot 7. A null sign
                // stores nothing and only logs an error.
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

            // A null previous value also becomes a dash, so two null years produce a single "-".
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
                // The previous-year text follows the current one directly, with no separator in
                // between.
                sb.Append(formattedPreviousValue);
            }

            AddBilanzScetionValue(this, db, sb.ToString(), WpDefaultDocumentGuid.GewinnVerlustvortrag);
        }
    }
}
