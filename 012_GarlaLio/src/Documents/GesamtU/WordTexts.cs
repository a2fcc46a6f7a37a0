namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Texts of the page on controls in the IT area.
    /// </summary>
    internal static class WordTexts
    {
        internal static string VomIdwAdaptiert
        {
            get { return "Vom IDW adaptiert"; }
        }

        internal static string Konzernstandard
        {
            get { return "Konzernstandard"; }
        }

        internal static string RhversionNotGmbH
        {
            get { return "Nicht für GmbH"; }
        }

        /// <summary>
        /// The "(fraglich)" variants are separate literals from Konzernstandard and the IDW text.
        /// Changing the wording in one does not carry over to the other.
        /// </summary>
        internal static string KonzernstandardFragl
        {
            get { return "Konzernstandard (fraglich)"; }
        }

        internal static string IdwstandardFragl
        {
            get { return "IDW-Standard (fraglich)"; }
        }

        internal static string AusgewaehlteKontrollen
        {
            get { return "Ausgewählte Kontrollen"; }
        }

        internal static string CheckBoxva1Considered
        {
            get { return "Die Kontrollen wurden berücksichtigt."; }
        }

        /// <summary>
        /// Differs from CheckBoxva1Considered only by "teilweise". The two are separate literals,
        /// so a wording change must be made in both.
        /// </summary>
        internal static string CheckBoxva1ConsideredFall2
        {
            get { return "Die Kontrollen wurden teilweise berücksichtigt."; }
        }
    }
}
