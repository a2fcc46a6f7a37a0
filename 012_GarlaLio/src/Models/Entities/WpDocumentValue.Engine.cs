// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;

namespace GarlaLio.Models.Entities
{
    /// <summary>Members VermoegenslageViewModel reads on a document value; no column holds them and nothing sets them.</summary>
    public partial class WpDocumentValue
    {
        [LinqToDB.Mapping.NotColumn] public Guid JahresabschlussId { get; set; }

        [LinqToDB.Mapping.NotColumn] public decimal Value { get; set; }
    }
}
