using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Whether the year-end is an audit, a micro entity's, or signed (the model audit report's
    /// audit opinion page shows its parts by them); no column of the year-end table holds them and
    /// nothing sets them.
    /// </summary>
    public partial class Jahresabschluss
    {
        [NotColumn] public bool IsPruefung { get; set; }
        [NotColumn] public bool IsKleinst { get; set; }
        [NotColumn] public bool IsUnterzeichnet { get; set; }
    }
}
