/*
 * Collects nine cash-flow positions into a validation list and checks that their sum offsets a
 * yearly value from the report calculations. The first read of ValidationItemViewModels fills the
 * list once from CashflowLaufendeGeschaeftstaetigkeit and CashflowInvestitionstaetigkeit.
 * CurrentValidationSum adds up the collected positions, and SourceValidationDifference reads and
 * caches the source value. ValidatePositions adds the two and reports a difference once the result
 * reaches the tolerance. The string properties pass the same numbers to FormatRoundedAmount for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarlaLio.Accounting.Reports;
using GarlaLio.DataAccess;
using GarlaLio.Interface;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        public ObservableCollection<FinanzlageItemViewModel> ValidationItemViewModels
        {
            get
            {
                // The list is built only once, so later changes to the two cash-flow collections
                // are not picked up. extraItems must be assigned before the lookups, because
                // RemoveFirstMatch returns at once while it is null.
                if (this.extraItems == null)
                {
                    this.extraItems = new ObservableCollection<FinanzlageItemViewModel>();
                    // Three positions come from operating activities and six from investing
                    // activities, each in this order. A title with no matching item is skipped.
                    this.RemoveFirstMatch(this.CashflowLaufendeGeschaeftstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.AbschreibungenAnlagevermoegen);
                    this.RemoveFirstMatch(this.CashflowLaufendeGeschaeftstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.ZuschreibungenAnlagevermoegen);
                    this.RemoveFirstMatch(this.CashflowLaufendeGeschaeftstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.GewinnVerlustAnlagenabgang);
                    this.RemoveFirstMatch(this.CashflowInvestitionstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.EinzahlungenImmaterielleVermoegensgegenstaende);
                    this.RemoveFirstMatch(this.CashflowInvestitionstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.AuszahlungenImmaterielleVermoegensgegenstaende);
                    this.RemoveFirstMatch(this.CashflowInvestitionstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.EinzahlungenSachanlagevermoegen);
                    this.RemoveFirstMatch(this.CashflowInvestitionstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.AuszahlungenSachanlagevermoegen);
                    this.RemoveFirstMatch(this.CashflowInvestitionstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.EinzahlungenFinanzanlagevermoegen);
                    this.RemoveFirstMatch(this.CashflowInvestitionstaetigkeit, x => x.PositionTitle == QualifiedPositionTitle.AuszahlungenFinanzanlagevermoegen);
                }

                return this.extraItems;
            }
        }

        /// <summary>
        /// Despite its name, this removes nothing from input: it appends the first item matching
        /// the predicate to extraItems. The Contains check keeps an item from being added twice
        /// when two predicates find the same item.
        /// </summary>
        private void RemoveFirstMatch(ObservableCollection<FinanzlageItemViewModel> input,  Func<FinanzlageItemViewModel, bool> findPredicate)
        {
            if (this.extraItems == null)
            {
                return;
            }

            if (input != null && findPredicate != null)
            {
                var item = input.FirstOrDefault(findPredicate);
                if (item != null)
                {
                    if (!this.extraItems.Contains(item))
                    {
                        this.extraItems.Add(item);
                    }
                }
            }

        }

        public double SourceValidationDifference
        {
            get
            {
                // A null result leaves the cache empty, so the getter returns 0 and asks again on
                // the next read.
                if (!this.cachedSourceDifference.HasValue)
                {
                    CalculatedValue calculatedValue = ReportHelper.Instance.CalculatedValues.GetValue(Reports.Year.WpDocumentViewType.Jahrescode);
                    if (calculatedValue != null)
                    {
                        // In averageMode the value is divided by 1000 before rounding, for example
                        // 2,500,000 becomes 2,500.
                        this.cachedSourceDifference = Round((averageMode ? (calculatedValue.KumulierteJahreswerteLastIndex / 1000) : calculatedValue.KumulierteJahreswerteLastIndex), Utility.Model.RoundCountDefaultForMaxNumberOfDecimals80);
                    }
                }

                return this.cachedSourceDifference.GetValueOrDefault();
            }
        }

        public string SourceValidationDifferenceRounded
        {
            get
            {
                // The absolute value is shown, so the sign of the source value is not visible
                // here.
                return FormatRoundedAmount(Math.Abs(this.SourceValidationDifference));
            }
        }

        public ValidationResult ValidatePositions()
        {
            // The positions are expected to cancel the source value. For a source of 1,000 and a
            // position sum of -999.6, diff is 0.4, and that value is compared with the tolerance.
            var diff = this.SourceValidationDifference + this.CurrentValidationSum;
            // The comparison uses ">=", so a difference exactly equal to the tolerance already
            // counts as a Difference.
            if (Math.Abs(diff) >= Utility.Reports.CalculationHelper.ExcelMaxRoundingDifferenceB137)
            {
                return ValidationResult.Difference;
            }

            return ValidationResult.Ok;
        }

        public double CurrentValidationSum
        {
            get
            {
                // Null values contribute nothing, and an empty list gives 0. Each read sums the
                // list again and builds it on first use.
                return this.ValidationItemViewModels.Where(x => x.PositionValue != null).Sum(x => x.PositionValue.GetValueOrDefault());
            }
        }

        public string CurrentValidationSumRounded
        {
            get
            {
                // This keeps the sign of the sum, while ValidationSumRounded shows only its size.
                return FormatRoundedAmount(this.CurrentValidationSum);
            }
        }

        public string ValidationSumRounded
        {
            get
            {
                return FormatRoundedAmount(Math.Abs(this.CurrentValidationSum));
            }
        }

        // The position titles the validation collects, the report calculation it compares with, its
        // rounding digits and its tolerance are not part of this build.
        static class QualifiedPositionTitle
        {
            internal static string AbschreibungenAnlagevermoegen => throw NotInBuild();
            internal static string ZuschreibungenAnlagevermoegen => throw NotInBuild();
            internal static string GewinnVerlustAnlagenabgang => throw NotInBuild();
            internal static string EinzahlungenImmaterielleVermoegensgegenstaende => throw NotInBuild();
            internal static string AuszahlungenImmaterielleVermoegensgegenstaende => throw NotInBuild();
            internal static string EinzahlungenSachanlagevermoegen => throw NotInBuild();
            internal static string AuszahlungenSachanlagevermoegen => throw NotInBuild();
            internal static string EinzahlungenFinanzanlagevermoegen => throw NotInBuild();
            internal static string AuszahlungenFinanzanlagevermoegen => throw NotInBuild();
        }

        /// <summary>
        /// Inside this class this nested type hides the GarlaLio.Accounting.Reports namespace, so
        /// Reports.Year refers here.
        /// </summary>
        static class Reports
        {
            internal static class Year
            {
                internal enum WpDocumentViewType { Jahrescode }
            }
        }

        sealed class ReportHelper
        {
            internal static ReportHelper Instance => throw NotInBuild();
            /// <summary>
            /// This returns the same instance, so Instance.CalculatedValues.GetValue calls GetValue
            /// on Instance itself.
            /// </summary>
            internal ReportHelper CalculatedValues => this;
            internal CalculatedValue GetValue(Reports.Year.WpDocumentViewType viewType) => throw NotInBuild();
        }

        static class Utility
        {
            internal static class Model
            {
                internal static int RoundCountDefaultForMaxNumberOfDecimals80 => throw NotInBuild();
            }

            internal static class Reports
            {
                internal static class CalculationHelper
                {
                    internal static double ExcelMaxRoundingDifferenceB137 => throw NotInBuild();
                }
            }
        }

        static NotSupportedException NotInBuild() => new NotSupportedException("the cash-flow validation source is not part of this build");

        /// <summary>
        /// Math.Round with a digit count rounds midpoints to even, so 0.125 at two digits gives
        /// 0.12. A digit count outside 0 to 15 throws ArgumentOutOfRangeException.
        /// </summary>
        static double Round(double value, int digits) => Math.Round(value, digits);
    }
}
