/*
 * Builds and maintains the cash-flow rows of the financial-position view model. The rows live in
 * three part collections and one summary collection, each exposed under several property names.
 * One summary row is built from embedded settings and pooled strings. RefreshAllNumberings numbers
 * part 1 from an embedded start value, then continues part 2 from CashFlowPart1SumPosition and
 * part 3 from CashFlowPart2SumPosition, raising change notifications so bound views pick up each
 * new position. The dirty-flag helpers refresh sums only when the view model is dirty and clear
 * the flag on every row of all four collections.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Holders;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Creates the view models that will be bound to the input forms
        /// </summary>
        private List<FinanzlageItemViewModel> BuildCashFlowItems()
        {
            List<FinanzlageItemViewModel> items = new List<FinanzlageItemViewModel>();

            // All four captions read the same pooled string. IsCalculated is true when the
            // embedded integer is nonzero. RefreshAction gives the row this view model's
            // RefreshSums as its callback.
            FinanzlageItemViewModel item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                IsCalculated = EmbeddedData.ReadInt32(108432) != 0,
                Captions = new List<string>
                {
                    StringPool.ReadPackedString(472104),
                    StringPool.ReadPackedString(472104),
                    StringPool.ReadPackedString(472104),
                    StringPool.ReadPackedString(472104)
                },
                RefreshAction = RefreshSums,
                SumProvider = CreateSumProvider(),
                Header = StringPool.ReadPackedString(484205)
            };

            // PopulateItem runs after the initializer, so the row's settings are already in place
            // when documentValues is applied.
            PopulateItem(item, documentValues);
            items.Add(item);

            // The list always holds exactly one row, which CashFlowPartTotal later reads with
            // First.
            return items;
        }

        public void RefreshAllNumberings()
        {
            int startPosition = EmbeddedData.ReadInt32(108436);
            RenumberItems(cashFlowPart1Items, startPosition);
            RaisePropertyChanged(() => CashFlowPart1SumPosition);

            // Part 2 starts from part 1's sum position, and part 3 from part 2's. Keep the calls
            // in this order, or a part would continue from a stale position.
            RenumberItems(cashFlowPart2Items, CashFlowPart1SumPosition);
            RaisePropertyChanged(() => CashFlowPart2SumPosition);

            RenumberItems(cashFlowPart3Items, CashFlowPart2SumPosition);
            RaisePropertyChanged(() => CashFlowPart3SumPosition);

            // This is raised last, after every part has been renumbered.
            RaisePropertyChanged(() => CurrentValidationSumRounded);
        }

        /// <summary>
        /// position is a value parameter, so advancing it here never changes the caller's value.
        /// </summary>
        private void RenumberItems(ObservableCollection<FinanzlageItemViewModel> items,
            int position)
        {
            // A null collection leaves all numbering untouched.
            if (items is null)
            {
                return;
            }

            foreach (FinanzlageItemViewModel item in items)
            {
                // Rows with neither a current nor a previous value use up no position. A nonzero
                // number on such a row is reset to the embedded value.
                if (item.CurrentValue is null &&
                    item.PreviousValue is null)
                {
                    if (item.Number != 0)
                    {
                        item.Number = EmbeddedData.ReadInt32(108444);
                    }

                    continue;
                }

                // Each valued row advances position by the embedded step. With start s and step d,
                // the rows valued, empty, valued get s+d, the reset value, and s+2d.
                position += EmbeddedData.ReadInt32(108440);
                // An unchanged number is not written again.
                if (item.Number == position)
                {
                    continue;
                }

                item.Number = position;
            }
        }

        /// <summary>
        /// These setters swap the backing collection without raising a change notification. The
        /// numbering and dirty-flag methods use whichever collection is current.
        /// </summary>
        public ObservableCollection<FinanzlageItemViewModel> FinanzlageCashFlowPart1ItemViewModels
        {
            get => cashFlowPart1Items;
            set
            {
                cashFlowPart1Items = value;
            }
        }

        public ObservableCollection<FinanzlageItemViewModel> FinanzlageCashFlowPart2ItemViewModels
        {
            get => cashFlowPart2Items;
            set
            {
                cashFlowPart2Items = value;
            }
        }

        public ObservableCollection<FinanzlageItemViewModel> FinanzlageCashFlowPart3ItemViewModels
        {
            get => cashFlowPart3Items;
            set
            {
                cashFlowPart3Items = value;
            }
        }

        public ObservableCollection<FinanzlageItemViewModel> FinanzlageCashFlowSummaryViewModels
        {
            get => cashFlowSummaryItems;
            set
            {
                cashFlowSummaryItems = value;
            }
        }

        // The page's lists (Assets, Debts, Expenditure, Income, in the order of its ListViews) are
        // the four cash-flow parts; part 1 is the operating, part 2 the investing activity.
        public ObservableCollection<FinanzlageItemViewModel> Assets => cashFlowPart1Items;
        public ObservableCollection<FinanzlageItemViewModel> Debts => cashFlowPart2Items;
        public ObservableCollection<FinanzlageItemViewModel> Expenditure => cashFlowPart3Items;
        public ObservableCollection<FinanzlageItemViewModel> Income => cashFlowSummaryItems;
        ObservableCollection<FinanzlageItemViewModel> CashflowLaufendeGeschaeftstaetigkeit => cashFlowPart1Items;
        ObservableCollection<FinanzlageItemViewModel> CashflowInvestitionstaetigkeit => cashFlowPart2Items;

        // The one row BuildCashFlowItems creates.
        FinanzlageItemViewModel CashFlowPartTotal => cashFlowSummaryItems.First();
        /// <summary>
        /// Both amounts pass the row's nullable values through unchanged. First throws if the
        /// summary collection is empty.
        /// </summary>
        double? CurrentCashFlowPartTotalAmount => CashFlowPartTotal.CurrentValue;
        double? PreviousCashFlowPartTotalAmount => CashFlowPartTotal.PreviousValue;

        /// <summary>
        /// RefreshSums runs only when the view model's own IsDirty is set.
        /// </summary>
        public void RecalculateIfDirtyItemIsPresent()
        {
            if (IsDirty)
            {
                RefreshSums();
            }
        }

        public void OnAnyTextBoxLostFocus()
        {
        }

        public void SetAllDirtyFlagsToFalse()
        {
            // The rows are visited in the order part 1, 2, 3, then summary. Concat throws if any
            // of the collections is null.
            foreach (var item in cashFlowPart1Items.Concat(cashFlowPart2Items).Concat(cashFlowPart3Items).Concat(cashFlowSummaryItems))
            {
                item.IsDirty = false;
            }
        }

        // The sum provider of the summary row and the balance-sheet sums the check message shows
        // are computed by code that is not part of this build.
        object CreateSumProvider() => throw new NotSupportedException("the sum provider is not part of this build");
        public double SumAssets => throw new NotSupportedException("the asset sum is not part of this build");
        public double SumDebts => throw new NotSupportedException("the debt sum is not part of this build");
        public double SumEquity => throw new NotSupportedException("the equity sum is not part of this build");
    }
}
