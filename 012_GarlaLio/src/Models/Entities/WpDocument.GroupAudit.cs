using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Group-audit flag the Konzern pages (KonzernBasicPage) read, which dbo.WpDocuments has no
    /// column for. Nothing sets it, so it keeps its default.
    /// </summary>
    public partial class WpDocument
    {
        /// <summary>Whether the group holds associated companies.</summary>
        [NotColumn] public bool HasAssoziiertesUnternehmen { get; set; }
    }
}
