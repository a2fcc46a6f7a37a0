/*
 * Extends the tree item contract with a nullable previous-year value, per-year rounding flags, a
 * level and sum-related flags.
 */
namespace GarlaLio.Models.Entities
{
    public interface IReportItem : IWpTreeItem
    {
        double? PreviousYearValue { get; set; }

        bool CurrentAlreadyRounded { get; set; }

        bool PreviousAlreadyRounded { get; set; }

        int Level { get; set; }

        bool IsSum { get; set; }

        bool IsSumRelevant { get; }

        bool IsRoundingBlocked { get; }
    }
}
