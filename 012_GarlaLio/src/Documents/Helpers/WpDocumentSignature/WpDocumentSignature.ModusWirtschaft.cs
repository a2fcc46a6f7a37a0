namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    public partial class WpDocumentSignature
    {
        /// <summary>
        /// Signature of a page of the business-audit mode; the irregularities pages set it, nothing reads it.
        /// </summary>
        public bool IsModusWirtschaft { get; set; }
    }
}
