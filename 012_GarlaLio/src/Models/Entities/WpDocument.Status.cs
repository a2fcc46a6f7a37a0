using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Members WpBasicPage.ClosePage reads on its document. No column holds them and nothing sets them: a document has
    /// no status and is no qualification document.
    /// </summary>
    public partial class WpDocument
    {
        [NotColumn] public DocumentStatuses? Status { get; set; }

        [NotColumn] public bool IsQualification { get; set; }
    }

    public enum DocumentStatuses
    {
        Finished
    }
}
