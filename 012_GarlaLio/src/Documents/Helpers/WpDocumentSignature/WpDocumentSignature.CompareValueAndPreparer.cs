namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    public partial class WpDocumentSignature
    {
        /// <summary>
        /// Value the page hands to its signature for comparison (EinschaetzungGoingConcernPage sets
        /// it from its visible groups, or to a message when no audit is needed); nothing reads it.
        /// </summary>
        public object CompareValue { get; set; }

        /// <summary>
        /// Only the preparer signs (KapitalKonsolidierungPage sets it for the light edition); nothing reads it.
        /// </summary>
        public bool BearbeiterOnly { get; set; }
    }
}
