using GarlaLio.MVVM.ViewModel;
using System.Windows;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    /// <summary>
    /// Sign expectation for one selectable entry: whether the current and previous period values
    /// are expected to be positive, kept as two separate flags so each period can differ.
    /// </summary>
    public class SignItem
    {
        public SignItem(int id, string displayName, bool isCurrentValuePositive, bool isPreviousValuePositive)
        {
            Id = id;
            DisplayName = displayName;
            IsCurrentValuePositive = isCurrentValuePositive;
            IsPreviousValuePositive = isPreviousValuePositive;
        }

        public int Id { get; set; }
        public string DisplayName { get; set; }
        public bool IsCurrentValuePositive { get; set; }
        public bool IsPreviousValuePositive { get; set; }
    }

    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Outcome of the financial-position validation: Ok when the figures match, Difference
        /// otherwise.
        /// </summary>
        public enum ValidationResult
        {
            Ok,
            Difference
        }
    }
}
