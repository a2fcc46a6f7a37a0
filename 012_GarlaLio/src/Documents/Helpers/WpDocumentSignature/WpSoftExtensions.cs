namespace GarlaLio.Documents.Helpers.WpDocumentSignature
{
    /// <summary>
    /// Switches read by the signature control. Nothing in the program sets IsSlcEnabled, so it keeps its default.
    /// </summary>
    public static class WpSoftExtensions
    {
        /// <summary>
        /// While set, clicking a date label does not fill in today's date.
        /// </summary>
        public static bool IsSlcEnabled { get; set; }
    }
}
