using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// The tolerable audit risk the target-values page (SollvorgabenPRPage) stores; no column of
    /// the year-end table holds it.
    /// </summary>
    public partial class Jahresabschluss
    {
        [NotColumn] public double? PR_Risk { get; set; }
    }
}
