/*
 * Sums three cash flow item lists into nullable totals for the current and previous period, and
 * exposes them as formatted strings, both signed and as absolute values. The totals feed the sign
 * properties. Each pair of current and previous totals goes to FindSignItem, which picks an entry
 * of allSignItems, and GetSignItemsFor then lists the remaining choices. Nothing is cached: every
 * getter enumerates the item lists again, so results follow the items' values at the moment of
 * reading. Start values and layout numbers come from item fields or, as a fallback, from
 * Holders.EmbeddedData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        #region Cash flow part 1
        public int CashFlowPart3SumPosition
        {
            // Adds the part-3 sign index, the largest CashFlowPart1SignIndex among the part-3
            // items and an int read from Holders.EmbeddedData. Max throws
            // InvalidOperationException on an empty sequence, so cashFlowPart3Items needs at least
            // one item before this is read.
            get => CashFlowPart3SignIndex + cashFlowPart3Items.Max(i => i.CashFlowPart1SignIndex) + Holders.EmbeddedData.ReadInt32(108508);
        }
        #region Aktuell

        /// <summary>
        /// Passes the nullable total unchanged, so FormatRoundedAmount also receives null when no
        /// part-1 item has a current value.
        /// </summary>
        public string CurrentCashFlowPart1Rounded => FormatRoundedAmount(CurrentCashFlowPart1);

        private double? CurrentCashFlowPart1
        {
            get
            {
                double? sum = default;

                // The Any check keeps the total null rather than 0 when no item has a value, so an
                // empty section differs from one that nets to zero. Otherwise only items with
                // values are added: values 5, null and -3 give 2.
                if (cashFlowPart1Items.Any(i => i.CurrentValue.HasValue))
                {
                    sum = cashFlowPart1Items
                        .Where(i => i.CurrentValue.HasValue)
                        .Sum(i => i.CurrentValue.Value);
                }

                return sum;
            }
        }

        /// <summary>
        /// Formats the magnitude only, so a total of -1234.5 is passed as 1234.5 and the sign has
        /// to come from the sign properties. Yields null when the total is null.
        /// </summary>
        public string CurrentCashFlowPart1DisplayRounded
        {
            get
            {
                double? value = CurrentCashFlowPart1;

                if (value.HasValue)
                {
                    value = CurrentCashFlowPart1;

                    return FormatRoundedAmount(Math.Abs(value.Value));
                }

                return null;
            }
        }
        #endregion

        #region Previous
        public string PreviousCashFlowPart1Rounded => FormatRoundedAmount(PreviousCashFlowPart1);

        /// <summary>
        /// Same rule as the current total but reads PreviousValue: null when no part-1 item has a
        /// previous value, else the sum of the present ones.
        /// </summary>
        private double? PreviousCashFlowPart1
        {
            get
            {
                double? sum = default;

                if (cashFlowPart1Items.Any(i => i.PreviousValue.HasValue))
                {
                    sum = cashFlowPart1Items
                        .Where(i => i.PreviousValue.HasValue)
                        .Sum(i => i.PreviousValue.Value);
                }

                return sum;
            }
        }

        /// <summary>
        /// Absolute previous part-1 total, formatted, or null when there is no previous total.
        /// </summary>
        public string PreviousCashFlowPart1DisplayRounded
        {
            get
            {
                double? value = PreviousCashFlowPart1;

                if (value.HasValue)
                {
                    value = PreviousCashFlowPart1;

                    return FormatRoundedAmount(Math.Abs(value.Value));
                }

                return null;
            }
        }
        #endregion
        #endregion

        #region Cash flow part 2
        #region Aktuell

        public string CurrentCashFlowPart2Rounded => FormatRoundedAmount(CurrentCashFlowPart2);

        /// <summary>
        /// Mirrors part 1 for cashFlowPart2Items: null when no item has a current value, else the
        /// sum of the present values.
        /// </summary>
        private double? CurrentCashFlowPart2
        {
            get
            {
                double? sum = default;

                if (cashFlowPart2Items.Any(i => i.CurrentValue.HasValue))
                {
                    sum = cashFlowPart2Items
                        .Where(i => i.CurrentValue.HasValue)
                        .Sum(i => i.CurrentValue.Value);
                }

                return sum;
            }
        }

        public string CurrentCashFlowPart2DisplayRounded
        {
            get
            {
                double? value = CurrentCashFlowPart2;

                if (value.HasValue)
                {
                    value = CurrentCashFlowPart2;

                    return FormatRoundedAmount(Math.Abs(value.Value));
                }

                return null;
            }
        }
        #endregion

        #region Previous
        public string PreviousCashFlowPart2Rounded => FormatRoundedAmount(PreviousCashFlowPart2);

        /// <summary>
        /// Null when no part-2 item has a previous value, so the sign lookup sees the difference
        /// between empty and zero.
        /// </summary>
        private double? PreviousCashFlowPart2
        {
            get
            {
                double? sum = default;

                if (cashFlowPart2Items.Any(i => i.PreviousValue.HasValue))
                {
                    sum = cashFlowPart2Items
                        .Where(i => i.PreviousValue.HasValue)
                        .Sum(i => i.PreviousValue.Value);
                }

                return sum;
            }
        }

        /// <summary>
        /// As with the other display strings, a negative previous total loses its sign here.
        /// </summary>
        public string PreviousCashFlowPart2DisplayRounded
        {
            get
            {
                double? value = PreviousCashFlowPart2;

                if (value.HasValue)
                {
                    value = PreviousCashFlowPart2;

                    return FormatRoundedAmount(Math.Abs(value.Value));
                }

                return null;
            }
        }
        #endregion
        #endregion

        #region Cash flow part 3
        #region Aktuell

        public string CurrentCashFlowPart3Rounded => FormatRoundedAmount(CurrentCashFlowPart3);

        private double? CurrentCashFlowPart3
        {
            get
            {
                double? sum = default;

                if (cashFlowPart3Items.Any(i => i.CurrentValue.HasValue))
                {
                    // Sums the nullable values directly. Sum over double? skips nulls and returns
                    // a non-null result, and Where has already dropped nulls, so value.Value
                    // cannot fail and the total follows the same rule as the other parts.
                    double? value = cashFlowPart3Items
                        .Where(i => i.CurrentValue.HasValue)
                        .Sum(i => i.CurrentValue);

                    sum = value.Value;
                }

                return sum;
            }
        }

        public string CurrentCashFlowPart3DisplayRounded
        {
            get
            {
                double? value = CurrentCashFlowPart3;

                if (value.HasValue)
                {
                    value = CurrentCashFlowPart3;

                    return FormatRoundedAmount(Math.Abs(value.Value));
                }

                return null;
            }
        }
        #endregion

        #region Previous
        public string PreviousCashFlowPart3Rounded => FormatRoundedAmount(PreviousCashFlowPart3);

        /// <summary>
        /// Previous part-3 total: null when no item has a previous value.
        /// </summary>
        private double? PreviousCashFlowPart3
        {
            get
            {
                double? sum = default;

                if (cashFlowPart3Items.Any(i => i.PreviousValue.HasValue))
                {
                    sum = cashFlowPart3Items
                        .Where(i => i.PreviousValue.HasValue)
                        .Sum(i => i.PreviousValue.Value);
                }

                return sum;
            }
        }

        public string PreviousCashFlowPart3DisplayRounded
        {
            get
            {
                double? value = PreviousCashFlowPart3;

                if (value.HasValue)
                {
                    value = PreviousCashFlowPart3;

                    return FormatRoundedAmount(Math.Abs(value.Value));
                }

                return null;
            }
        }
        #endregion
        #endregion

        #region Signs

        #region Cash flow part 1
        public SignItem CashFlowPart1Sign
        {
            get
            {
                double? cashFlowPart1Current = CurrentCashFlowPart1;
                double? cashFlowPart1Previous = PreviousCashFlowPart1;

                // Each read computes both part-1 totals again. List.Find yields null when no sign
                // item accepts the pair, so this property can be null.
                SignItem sign = FindSignItem(cashFlowPart1Current, cashFlowPart1Previous);

                return sign;
            }
        }

        /// <summary>
        /// Built fresh on each read, so callers can change the returned list without touching
        /// allSignItems.
        /// </summary>
        public List<SignItem> CashFlowPart1SignItems
        {
            get => GetSignItemsFor(CashFlowPart1Sign);
        }
        #endregion

        #region Cash flow part 2
        public SignItem CashFlowPart2Sign
        {
            get
            {
                double? cashFlowPart2Current = CurrentCashFlowPart2;
                double? cashFlowPart2Previous = PreviousCashFlowPart2;

                // Either total may be null here, and the pair is handed on to CompareSums as it
                // is.
                SignItem sign = FindSignItem(cashFlowPart2Current, cashFlowPart2Previous);

                return sign;
            }
        }

        public List<SignItem> CashFlowPart2SignItems
        {
            get => GetSignItemsFor(CashFlowPart2Sign);
        }
        #endregion

        #region Cash flow part 3
        public SignItem CashFlowPart3Sign
        {
            get
            {
                double? cashFlowPart3Current = CurrentCashFlowPart3;
                double? cashFlowPart3Previous = PreviousCashFlowPart3;

                SignItem sign = FindSignItem(cashFlowPart3Current, cashFlowPart3Previous);

                return sign;
            }
        }
        /// <summary>
        /// Lists the part-3 sign choices other than the one matched by the part-3 totals, or all of
        /// them when none matched.
        /// </summary>
        public List<SignItem> CashFlowPart3SignItems
        {
            get => GetSignItemsFor(CashFlowPart3Sign);
        }
        /// <summary>
        /// Read from Holders.EmbeddedData on every access rather than stored.
        /// CashFlowPart3SumPosition builds on it.
        /// </summary>
        public int CashFlowPart3SignIndex { get => Holders.EmbeddedData.ReadInt32(108512); }

        // Layout position of the part-1 start row; nothing sets it.
        public int CashFlowPart1StackPanelPositionIndex { get; set; }
        #endregion

        #endregion

        #region Additional properties
        
        /// <summary>
        /// The value at the start of the current period.
        /// </summary>
        public double CurrentPeriodStartValue
        {
            get
            {
                // Picks the first part-1 item whose own position index equals this view model's
                // CashFlowPart1StackPanelPositionIndex. When several items match, only the
                // earliest in the list counts.
                FinanzlageItemViewModel item = cashFlowPart1Items
                    .FirstOrDefault(i => i.CashFlowPart1StackPanelPositionIndex == CashFlowPart1StackPanelPositionIndex);

                if (item != null)
                {
                    double? value = item.CurrentValue;

                    if (value.HasValue)
                    {
                        value = item.CurrentValue;

                        return value.Value;
                    }
                }

                // Fallback when no item matches or the matching item has no current value. A
                // present value of 0 is returned as it is and does not lead here.
                return Holders.EmbeddedData.ReadDouble(108516);
            }
        }

        /// <summary>
        /// The value at the start of the previous period.
        /// </summary>
        public double PreviousPeriodStartValue
        {
            get
            {
                // Same lookup as the current start value, so both periods read the same item.
                FinanzlageItemViewModel item = cashFlowPart1Items
                    .FirstOrDefault(i => i.CashFlowPart1StackPanelPositionIndex == CashFlowPart1StackPanelPositionIndex);

                if (item != null)
                {
                    double? value = item.PreviousValue;

                    if (value.HasValue)
                    {
                        value = item.PreviousValue;

                        return value.Value;
                    }
                }

                // Fallback when no item matches or its previous value is null. This reads a
                // different key from the current-period fallback.
                return Holders.EmbeddedData.ReadDouble(108524);
            }
        }
        #endregion

        #region Helper
        private SignItem FindSignItem(double? currentValue, double? previousValue)
        {
            // Returns the first sign item, in list order, whose CompareSums accepts the pair, or
            // null when none does. The order of allSignItems therefore decides which sign wins
            // when several accept.
            SignItem sign = allSignItems.Find(signItem => signItem.CompareSums(currentValue, previousValue));

            return sign;
        }

        private List<SignItem> GetSignItemsFor(SignItem cashFlowSign)
        {
            List<SignItem> cashFlowSignItems = new List<SignItem>();
            // With no chosen sign every item is offered. Otherwise each item that Equals the
            // chosen one is left out, so duplicates of it are dropped as well.
            if (cashFlowSign is null)
                cashFlowSignItems.AddRange(allSignItems);
            else
                cashFlowSignItems.AddRange(allSignItems.Where(signItem => !signItem.Equals(cashFlowSign)));

            // A new list on every call, never allSignItems itself.
            return cashFlowSignItems;
        }
        #endregion
    }
}
