using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDocument
    {
        /// <summary>
        /// Whether the document comes from an old document layout (DatentransferWindow); a document of this
        /// database is none, and no column holds the flag.
        /// </summary>
        [NotColumn] public bool? IsLegacy { get; set; } = false;
    }
}
