using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Client flags the basic audit page of the management report (Documents/Lagebericht) reads
    /// that no column of the client table holds; nothing in this program sets them.
    /// </summary>
    public partial class Mandant
    {
        [NotColumn] public bool? IstLand1 { get; set; }

        [NotColumn] public bool? IstLand4 { get; set; }

        [NotColumn] public bool? IstLand5 { get; set; }
    }
}
