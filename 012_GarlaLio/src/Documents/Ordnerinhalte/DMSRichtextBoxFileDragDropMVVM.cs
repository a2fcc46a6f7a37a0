namespace GarlaLio.Documents
{
    /// <summary>
    /// File drop onto the rich text boxes of a page for the DMS. No code in this build shows where such a drop
    /// goes (a page's attachment box takes dropped files through WpBasicPage), so Init adds nothing.
    /// </summary>
    internal static class DMSRichtextBoxFileDragDropMVVM
    {
        public static void Init(WpBasicPage page)
        {
        }
    }
}
