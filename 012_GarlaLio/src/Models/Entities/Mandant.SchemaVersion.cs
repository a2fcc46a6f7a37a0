using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Mandant
    {
        /// <summary>Schema version of the client's data the Erlaeuterungsteil pages compare; no column holds it and nothing sets it.</summary>
        [NotColumn] public int SchemaVersion { get; set; }
    }
}
