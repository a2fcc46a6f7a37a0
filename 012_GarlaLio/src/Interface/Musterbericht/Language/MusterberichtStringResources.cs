namespace GarlaLio.Interface.Musterbericht.Language
{
    /// <summary>
    /// Texts and names of the sample report pages.
    /// </summary>
    internal static class MusterberichtStringResources
    {
        internal static string Headline_Bestätigungsvermerk_Text
        {
            get { return "Bestätigungsvermerk des Abschlussprüfers"; }
        }

        internal static string BestätigungsvermerkAnlagen
        {
            get { return "Anlagen zum Bestätigungsvermerk"; }
        }

        internal static string ErlaeuterungsberichtDatum
        {
            get { return "Datum"; }
        }

        internal static string ErlaeuterungsberichtFirmenName
        {
            get { return "Firma"; }
        }

        internal static string ErlaeuterungsberichtJahr
        {
            get { return "Geschäftsjahr"; }
        }

        internal static string ErlaeuterungsberichtKundenNr
        {
            get { return "Kunden-Nr."; }
        }

        internal static string CurrentYear
        {
            get { return "laufendes Jahr"; }
        }

        /// <summary>
        /// The separator has one space on each side, so joining "a" and "b" gives "a - b".
        /// </summary>
        internal static string Year_
        {
            get { return " - "; }
        }

        /// <summary>
        /// The value repeats the member name exactly, including its spelling.
        /// </summary>
        internal static string ViewbleGroupBox
        {
            get { return "ViewbleGroupBox"; }
        }

        /// <summary>
        /// This always returns 0.
        /// </summary>
        internal static int Index
        {
            get { return 0; }
        }

        internal static string Gewinnvortrag
        {
            get { return "Gewinnvortrag"; }
        }

        internal static string Verlustvortrag
        {
            get { return "Verlustvortrag"; }
        }

        internal static string IntegratedDoc
        {
            get { return "Integriertes Dokument"; }
        }

        /// <summary>
        /// The value repeats the member name exactly, including its spelling.
        /// </summary>
        internal static string Editable_2_Columns_template
        {
            get { return "Editable_2_Columns_template"; }
        }
    }
}
