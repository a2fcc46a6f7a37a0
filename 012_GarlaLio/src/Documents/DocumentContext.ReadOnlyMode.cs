namespace GarlaLio.Documents
{
    public partial class DocumentContext
    {
        /// <summary>
        /// The open document is read-only because of who created it (WpBasicPage's attachment window). Nothing sets it.
        /// </summary>
        public bool IsInReadOnlyModeFromCreatedBy { get; set; }
    }
}
