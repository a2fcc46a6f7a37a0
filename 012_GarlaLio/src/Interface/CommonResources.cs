namespace GarlaLio.Interface
{
    /// <summary>
    /// Texts and placeholders of the explanatory report.
    /// </summary>
    internal static class CommonResources
    {
        internal static string AVGGewinnOderVerlust
        {
            get { return "Gewinn/Verlust"; }
        }

        internal static string TestierungsText
        {
            get { return "Bestätigungsvermerk"; }
        }

        internal static string TestierungsText_pub
        {
            get { return "Bestätigungsvermerk (Offenlegung)"; }
        }

        /// <summary>
        /// This is a single closing brace kept as plain text.
        /// </summary>
        internal static string WpSoftSquiggelKlammerZu
        {
            get { return "}"; }
        }

        /// <summary>
        /// These placeholders return bracketed texts, and the brackets are part of each value.
        /// </summary>
        internal static string Jahreery
        {
            get { return "[Datum]"; }
        }

        internal static string Dry
        {
            get { return "[Ort]"; }
        }

        internal static string Kmae
        {
            get { return "[Mandanten-Nr.]"; }
        }
    }
}
