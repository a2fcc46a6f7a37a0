using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Client kinds the IDW publications page asks for that no column of the client table holds;
    /// nothing in this build sets them, so they stay unset.
    /// </summary>
    public partial class Mandant
    {
        [NotColumn] public bool? IsHancICPC { get; set; }

        [NotColumn] public bool? IsSTJ { get; set; }
    }
}
