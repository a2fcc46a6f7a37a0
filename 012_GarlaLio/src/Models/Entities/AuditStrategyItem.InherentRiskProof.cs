using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Audit-strategy answers the inherent risk page shows in its proof section that no column
    /// holds; nothing in this program sets them.
    /// </summary>
    public partial class AuditStrategyItem
    {
        [NotColumn] public bool FehlerrisikoBeurteilt { get; set; }

        [NotColumn] public bool KontrollrisikoBeurteilt { get; set; }

        [NotColumn] public byte[] ProofDocument { get; set; }
    }
}
