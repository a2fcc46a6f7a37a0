/*
 * Tells bound views to re-read the rounded cash-flow figures and formats the summary totals for
 * display. RefreshSums raises change notifications, and the getters recompute on each read through
 * FormatRoundedAmount, whose output depends on the averageMode flag. Two properties place sum rows
 * relative to the largest item row index.
 */
using System;
using System.Linq;
using Holders;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Call after any cash-flow amount changes: each of the three parts gets current, previous,
        /// display, sign and sign-item notifications, followed by both summaries.
        /// </summary>
        public void RefreshSums()
        {
            RaisePropertyChanged(() => CurrentCashFlowPart1Rounded);
            RaisePropertyChanged(() => PreviousCashFlowPart1Rounded);
            RaisePropertyChanged(() => CurrentCashFlowPart1DisplayRounded);
            RaisePropertyChanged(() => PreviousCashFlowPart1DisplayRounded);
            RaisePropertyChanged(() => CashFlowPart1Sign);
            RaisePropertyChanged(() => CashFlowPart1SignItems);

            RaisePropertyChanged(() => CurrentCashFlowPart2Rounded);
            RaisePropertyChanged(() => PreviousCashFlowPart2Rounded);
            RaisePropertyChanged(() => CurrentCashFlowPart2DisplayRounded);
            RaisePropertyChanged(() => PreviousCashFlowPart2DisplayRounded);
            RaisePropertyChanged(() => CashFlowPart2Sign);
            RaisePropertyChanged(() => CashFlowPart2SignItems);

            RaisePropertyChanged(() => CurrentCashFlowPart3Rounded);
            RaisePropertyChanged(() => PreviousCashFlowPart3Rounded);
            RaisePropertyChanged(() => CurrentCashFlowPart3DisplayRounded);
            RaisePropertyChanged(() => PreviousCashFlowPart3DisplayRounded);
            RaisePropertyChanged(() => CashFlowPart3Sign);
            RaisePropertyChanged(() => CashFlowPart3SignItems);

            RaisePropertyChanged(() => CurrentCashFlowSummaryRounded);
            RaisePropertyChanged(() => PreviousCashFlowSummaryRounded);
        }

        /// <summary>
        /// Returns null for a missing value, so the bound cell stays empty. Outside average mode it
        /// applies a format string; in average mode it rounds to a fixed digit count first, then
        /// formats with a pattern.
        /// </summary>
        private string FormatRoundedAmount(double? value)
        {
            if (value.HasValue)
            {
                if (!averageMode) return string.Format(StringPool.ReadPackedString(105529), value.GetValueOrDefault());
                var number = Math.Round(value.GetValueOrDefault(), EmbeddedData.ReadInt32(108448));
                return number.ToString(StringPool.ReadPackedString(192074));
            }
            return null;
        }

        public string CurrentCashFlowSummaryRounded
        {
            get
            {
                // Parts 2, 3 and the total fall back to constants when null, but part 1 does not,
                // so a null part 1 makes the lifted sum null and the result null.
                var value = CurrentCashFlowPart1 + (CurrentCashFlowPart2 ?? EmbeddedData.ReadDouble(108452)) + (CurrentCashFlowPart3 ?? EmbeddedData.ReadDouble(108460)) + (CurrentCashFlowPartTotalAmount ?? EmbeddedData.ReadDouble(108468));
                return FormatRoundedAmount(value);
            }
        }

        public string PreviousCashFlowSummaryRounded
        {
            get
            {
                // Mirrors the current-period sum for the previous period.
                var value = PreviousCashFlowPart1 + (PreviousCashFlowPart2 ?? EmbeddedData.ReadDouble(108476)) + (PreviousCashFlowPart3 ?? EmbeddedData.ReadDouble(108484)) + (PreviousCashFlowPartTotalAmount ?? EmbeddedData.ReadDouble(108492));
                return FormatRoundedAmount(value);
            }
        }

        /// <summary>
        /// Max throws on an empty item list, so part 1 needs at least one item.
        /// </summary>
        public int CashFlowPart1SumPosition => cashFlowPart1Items.Max(i => i.RowIndex) + EmbeddedData.ReadInt32(108500);

        /// <summary>
        /// Adds the total row's index to the largest part 2 item index, plus a fixed offset; this
        /// also throws when part 2 has no items.
        /// </summary>
        public int CashFlowPart2SumPosition => CashFlowPartTotal.RowIndex + cashFlowPart2Items.Max(i => i.RowIndex) + EmbeddedData.ReadInt32(108504);
    }
}
