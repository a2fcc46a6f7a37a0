using ReportGenerator.ReportModels;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    // Kept out of the build: nothing calls these members; they need Reports/ReportItem members and helpers that exist nowhere
    // (ReportItem.IsMainGroup/Grouping/Formula, MatchesSecondItem, GetReportSumWithoutAccountingRecords, Bilanzgewinn-Vortrag helpers).
    public partial class GuVViewModel
    {
        /// <summary>
        /// Filters by Stichtag.
        /// </summary>
        protected void FilterByStichtag()
        {
            DateTime? stichtag = SingletonTools.GetInstance().JahresabschlussForAccounting.Stichtag;

            if (stichtag != null)
            {
                stichtag = SingletonTools.GetInstance().JahresabschlussForAccounting.Stichtag;
                var tillStichtag = stichtag.Value;

                // From this reporting date on, ErgebnisGewoehnlicheGeschaeftstaetigkeit items are
                // removed except those in grouping "IA", and the ErgebnisNachSteuern rule below is
                // skipped.
                if (tillStichtag.Date >= new DateTime(2005, 8, 22))
                {
                    Reports.RemoveAll(r => !string.Equals("IA", r.Grouping)
                        && r.WpDocument != null
                        && r.WpDocument.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.ErgebnisGewoehnlicheGeschaeftstaetigkeit);

                    Reports.RemoveAll(MatchesSecondItem);
                    return;
                }
            }

            // Reached when there is no Stichtag or it lies before the cutoff. ErgebnisNachSteuern
            // items stay only in grouping "V1A".
            Reports.RemoveAll(r => !string.Equals("V1A", r.Grouping)
                && r.WpDocument != null
                && r.WpDocument.WpDefaultDocumentId == Interface.Constants.WpDefaultDocumentGuid.ErgebnisNachSteuern);
        }

        /// <summary>
        /// Gets the correct values for entries for Gewinn- / Verlustvortrag
        /// </summary>
        /// <param name="db">Connection to the SqlCE-DB</param>
        /// <param name="currentValue">Value of the current year</param>
        /// <param name="previousValue">Value of the previous year</param>
        /// <returns>The formated string</returns>
        private string GetBilanzGewinnVortrag(WpSoftDatabase db, double? currentValue, double? previousValue)
        {
            var builder = new System.Text.StringBuilder();
            var formula = "ERG";

            if (currentValue != null)
            {
                if (Math.Round(currentValue.Value, 2) > 0)
                {
                    formula = "BET";
                }
                else
                {
                    formula = "ERG";
                }
            }
            else if (previousValue != null)
            {
                formula = "ERG";
            }

            builder.Append(formula);

            if (previousValue != null)
            {
                var formulaPrevious = "BET";

                if (Math.Round(previousValue.Value, 2) > 0)
                {
                    formulaPrevious = "ERG";
                }

                // Compared with the whole builder text, which at this point holds only the
                // current-year code.
                if (!builder.ToString().Equals(formulaPrevious))
                {
                    builder.Append(formulaPrevious);
                }
            }

            builder.Append("GEWINNVERLUSTVORTRAGAUSVORJAHRBILANZ");

            UpdateReportItemFormula(db, builder.ToString(), Interface.Constants.WpDefaultDocumentGuid.GewinnVerlustvortragAusVorjahr);

            return builder.ToString();
        }

        /// <summary>
        /// Adds up account records
        /// </summary>
        /// <param name="db">The current database</param>
        /// <param name="isAccountingModuleActive">Value indicating whether the account module is active</param>
        /// <returns>Sum of account records</returns>
        protected double GetCurrentReportSumWithoutAccountingRecords(WpSoftDatabase db, bool isAccountingModuleActive)
        {
            var sum = 0.0;

            if (Reports != null)
            {
                // Items before position 29 are never summed. An item is skipped when the next
                // item's SumLevel is exactly one higher. The raw WpDocument.CurrentValue is used,
                // not the sign-flipped MainValueCurrent.
                var count = 29;
                while (count < Reports.Count)
                {
                    ReportItem reportItem = Reports[count];
                    ReportItem nextItem = null;

                    if (count < Reports.Count - 1)
                    {
                        nextItem = Reports[count + 1];
                    }

                    if (!reportItem.IsMainGroup
                        && !reportItem.IsCaption
                        && reportItem.WpDocument != null
                        && (nextItem == null || reportItem.SumLevel + 1 != nextItem.SumLevel))
                    {
                        var gewinnverlustrechnung = reportItem.WpDocument.CurrentValue;

                        if (gewinnverlustrechnung != null)
                        {
                            sum += gewinnverlustrechnung.Value;
                        }
                    }

                    count++;
                }
            }

            return sum;
        }

        /// <summary>
        /// Adds positions right after a given index until a given index
        /// </summary>
        /// <param name="indexItem">Item in the report used for sanity checks</param>
        /// <param name="sumItems">List containing the add items</param>
        /// <param name="includePreviousSum">Calculate preceeding sum</param>
        protected void AddRegularPositionsAfter(ReportItem indexItem, List<ReportItem> sumItems, bool includePreviousSum)
        {
            if (indexItem != null && sumItems != null)
            {
                // find the users start report index
                var startIndex = Reports.FindIndex(r => sumItems.Contains(r));

                if (startIndex >= 0)
                {
                    if (!includePreviousSum)
                    {
                        startIndex += 1;
                    }

                    // If indexItem is not in Reports this becomes -2, the range check fails, and
                    // nothing is added.
                    var indexOfUsersClosingSum = Reports.LastIndexOf(indexItem) - 1;

                    if (indexOfUsersClosingSum >= startIndex)
                    {
                        // find the users closing sum
                        List<ReportItem> resultList = Reports.GetRange(startIndex, indexOfUsersClosingSum - startIndex + 1).Where(r => r.Level == indexItem.Level).ToList();

                        // add all to the result
                        sumItems.AddRange(resultList);
                    }
                }
            }
        }
    }
}
