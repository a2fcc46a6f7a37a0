namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Texts of the sample report pages.
    /// </summary>
    internal static class TempResources
    {
        /// <summary>
        /// Nested, so callers write TempResources.Musterbericht_Resources followed by the text's
        /// name. Both texts are fixed German.
        /// </summary>
        internal static class Musterbericht_Resources
        {
            internal static string DarstellungAuswählen
            {
                get { return "Bitte wählen Sie eine Darstellung aus."; }
            }

            internal static string Darstellungsart
            {
                get { return "Darstellungsart"; }
            }
        }
    }
}
