/*
 * Tree item contract: settable position, read-only name, number and nullable current-year value.
 */
namespace GarlaLio.Models.Entities
{
    public interface IWpTreeItem
    {
        int Position { get; set; }
        string Name { get; }

        double? CurrentYearValue { get; }
        int Number { get; }
    }
}
