/*
 * Holds a sign entry for the financial-position report: an id, a display name and two flags for
 * whether the current and the previous value are positive, with Value and PreviousValue as alias
 * properties over those flags. A nested two-state ValidationResult is also declared in the view
 * model.
 */
using GarlaLio.MVVM.ViewModel;
using System.Windows;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public class SignItem
    {
        /// <summary>
        /// Stores each argument as given. NameIndex is set by neither constructor, so it starts at
        /// 0.
        /// </summary>
        public SignItem(int id, string displayName, bool isCurrentValuePositive, bool isPreviousValuePositive)
        {
            Id = id;
            DisplayName = displayName;
            IsCurrentValuePositive = isCurrentValuePositive;
            IsPreviousValuePositive = isPreviousValuePositive;
        }

        /// <summary>
        /// Same parameters with name and id swapped, forwarding to the other constructor. The int
        /// and string types decide which overload a call picks.
        /// </summary>
        public SignItem(string displayName, int id, bool isCurrentValuePositive, bool isPreviousValuePositive)
            : this(id, displayName, isCurrentValuePositive, isPreviousValuePositive)
        {
        }

        public int Id { get; set; }
        public int NameIndex { get; set; }
        /// <summary>
        /// Has no storage of its own, so setting Value to false also makes IsCurrentValuePositive
        /// read false.
        /// </summary>
        public bool Value { get => IsCurrentValuePositive; set => IsCurrentValuePositive = value; }
        /// <summary>
        /// Works like Value, but over IsPreviousValuePositive.
        /// </summary>
        public bool PreviousValue { get => IsPreviousValuePositive; set => IsPreviousValuePositive = value; }

        // The rule that matches a pair of sums to a sign entry is not part of this build.
        public bool CompareSums(double? currentValue, double? previousValue)
        {
            throw new System.NotSupportedException("the sign comparison rule is not part of this build");
        }
        public string DisplayName { get; set; }
        public bool IsCurrentValuePositive { get; set; }
        public bool IsPreviousValuePositive { get; set; }
    }

    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Ok comes first, so it is the default value of any uninitialised field of this type.
        /// </summary>
        public enum ValidationResult
        {
            Ok,
            Difference
        }
    }
}
