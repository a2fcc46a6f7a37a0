// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
namespace GarlaLio.Models.Entities
{
    public partial class CalculatedValue
    {
        /// <summary>The value of the current year.</summary>
        [LinqToDB.Mapping.NotColumn] public double CurrentValue => Value;
    }
}
