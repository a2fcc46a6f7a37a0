namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Texts of the page on controls in accounting.
    /// </summary>
    internal static class StringTable
    {
        /// <summary>
        /// Getter-only properties that return fixed literals. No text here takes format arguments,
        /// so callers use them as they are.
        /// </summary>
        internal static string GesamtU_KontrollenImITBereich_FreiegerNrNormera
        {
            get { return "Freigabe-Nr."; }
        }

        internal static string GesamtU_KontrollenImITBereich_ReferenzNrNormera
        {
            get { return "Referenz-Nr."; }
        }

        internal static string WpDocument_OhneBezeichnung
        {
            get { return "Ohne Bezeichnung"; }
        }

        /// <summary>
        /// Ends with a full stop like the other page messages, so it can be shown on its own.
        /// </summary>
        internal static string WpDocument_EntscheidungFehlt
        {
            get { return "Die Entscheidung fehlt."; }
        }
    }
}
