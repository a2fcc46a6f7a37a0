using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDefaultDocument
    {
        /// <summary>
        /// Whether the standard document is active; no column holds it and nothing sets it (read by PruefungAnhangPage).
        /// </summary>
        [NotColumn] public bool IsActive { get; set; }

        // Whether documents of this kind appear in, and carry a rating for, the summary of the audit approach; no column
        // holds them and nothing sets them.
        [NotColumn] public bool IsInSummary { get; set; }

        [NotColumn] public bool HasRating { get; set; }
    }
}
