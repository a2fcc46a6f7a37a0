using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Fields of the company page (Documents/FirmaPage) that no column of the client table holds:
    /// they live as long as the loaded client object.
    /// </summary>
    public partial class Mandant
    {
        [NotColumn] public string AuditorName { get; set; }

        [NotColumn] public string UsedHours { get; set; }

        [NotColumn] public bool? PrimaryOption { get; set; }

        [NotColumn] public bool? SecondaryOption { get; set; }

        [NotColumn] public bool? TertiaryOption { get; set; }

        [NotColumn] public bool? QuaternaryOption { get; set; }

        [NotColumn] public bool? NoneOption { get; set; }

        [NotColumn] public string OtherReason { get; set; }
    }
}
