using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Client flags the single-case page of the subscribed capital (Documents/GezKapital) reads
    /// that no column of the client table holds; nothing in this program sets them.
    /// </summary>
    public partial class Mandant
    {
        [NotColumn] public bool? IsMitZwei { get; set; }

        [NotColumn] public bool? IsBeiraetKleiner2Personen { get; set; }

        [NotColumn] public bool? IsKlEngagement { get; set; }

        [NotColumn] public bool? IsŢEngagement { get; set; }
    }
}
