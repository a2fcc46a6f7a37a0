using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss
    {
        // The auditor type and the auditing organisation of the master data; no column holds them and nothing sets
        // them, so they start empty like the staff fields (PruefungAnhangPage then asks for them and stays closed).
        [NotColumn] public string Prueferform { get; set; } = string.Empty;
        [NotColumn] public string PruefOrg { get; set; } = string.Empty;
    }
}
