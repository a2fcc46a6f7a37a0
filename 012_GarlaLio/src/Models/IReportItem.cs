using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Identity;
using GarlaLio.MVVM.Trees;

namespace GarlaLio.Models
{
    /// <summary>
    /// Interface for a report line item in a BilanztRow.
    /// </summary>
    public interface IReportItem : IWpTreeItem
    {
        /// <summary>
        /// Gets the nullable Value of the year.
        /// </summary>
        double? PreviousYearValue { get; set; }

        /// <summary>
        /// Get or sets if report item has been rounded or not.
        /// </summary>
        bool CurrentAlreadyRounded { get; set; }

        /// <summary>
        /// Get or sets if report item has been rounded or not.
        /// </summary>
        bool PreviousAlreadyRounded { get; set; }

        /// <summary>
        /// Get or sets the level used for indention.
        /// </summary>
        int Level { get; set; }

        /// <summary>
        /// Get or sets wether this item is a sum item or not.
        /// </summary>
        bool IsSum { get; set; }

        /// <summary>
        /// Gets wether is sum item relevant for this report line item.
        /// </summary>
        bool IsSumRelevant { get; }

        /// <summary>
        /// Gets wether rounding of this report line item is blocked or not.
        /// </summary>
        bool IsRoundingBlocked { get; }
    }
}
