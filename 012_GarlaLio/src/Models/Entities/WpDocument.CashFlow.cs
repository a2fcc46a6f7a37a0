using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Members the cash-flow view model (FinanzlageViewModel) reads on a document. No column holds them and
    /// nothing in the build sets them: plain values with their defaults.
    /// </summary>
    public partial class WpDocument
    {
        [NotColumn] public double? PreviousYearAmount { get; set; }
        [NotColumn] public string ReportType { get; set; }
        [NotColumn] public string Notiz { get; set; }
        [NotColumn] public int Sign { get; set; }
    }
}
