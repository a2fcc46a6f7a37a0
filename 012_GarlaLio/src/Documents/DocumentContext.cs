using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// The document context pages read (WpBasicPage.GetUniquePrintName). Nothing selects a document in it, so
    /// SelectedDocument stays null and a page without its own document gets no id in its print name.
    /// </summary>
    public partial class DocumentContext
    {
        public static DocumentContext Current { get; } = new DocumentContext();

        public WpDocument SelectedDocument { get; set; }
    }
}
