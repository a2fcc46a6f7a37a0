using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Members the work-paper pages (Documents/WpBasicPage) read on an attachment.
    /// </summary>
    public partial class Attachment
    {
        /// <summary>No column holds it and nothing sets it, so it keeps its default.</summary>
        [NotColumn] public bool DefaultPrinter { get; set; }
    }
}
