namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    public partial class WpDocumentSignature
    {
        /// <summary>
        /// Whether the page's answers call for a review; the Konzern related-party page sets it, nothing reads it.
        /// </summary>
        public bool IsPruefungNeeded { get; set; }
    }
}
