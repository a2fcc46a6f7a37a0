using Mindscape.LightSpeed;

namespace GarlaLio.MVVM.Trees
{
    /// <summary>
    /// Interface for a report line item. Is also used by AccountNodes.
    /// </summary>
    public interface IWpTreeItem
    {
        /// <summary>
        /// Get or sets the Position of this element.
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// Gets the name of the report line item.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the nullable current year value.
        /// </summary>
        double? CurrentYearValue { get; }

        /// <summary>
        /// Number is read-only here, while Position can also be set.
        /// </summary>
        int Number { get; }
    }
}
