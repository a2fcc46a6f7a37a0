using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Whether the engagement confirmation names the client's professional profile or seat (the
    /// model audit report's engagement page hides a section for either); no column of the client
    /// table holds them and nothing sets them.
    /// </summary>
    public partial class Mandant
    {
        [NotColumn] public bool? Berufsbild_Auftragsbestaetigung { get; set; }
        [NotColumn] public bool? Berufssitz_Auftragsbestaetigung { get; set; }
    }
}
