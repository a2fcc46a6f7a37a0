using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Whether the client is active (the size-class page relabels its options for it); no column of the
    /// client table holds it and nothing sets it.
    /// </summary>
    public partial class Mandant
    {
        [NotColumn] public bool? IsActive { get; set; }
    }
}
