namespace GarlaLio.Documents
{
    /// <summary>
    /// Word export flags of a page, read by WordExport.PrintElement; nothing sets them, so they keep their defaults.
    /// </summary>
    public partial class WpBasicPage
    {
        /// <summary>False leaves the page out of the Word export.</summary>
        public bool RenderWord { get; set; } = true;

        /// <summary>Content block of the page that sets the export's page context.</summary>
        public System.Windows.Documents.Block Block { get; set; }
    }
}
