namespace GarlaLio.Windows
{
    /// <summary>
    /// Texts of the windows, grouped by window.
    /// </summary>
    internal static class Translate
    {
        /// <summary>
        /// One nested class per window.
        /// </summary>
        internal static class CheckoutCheckinWindowResources
        {
            internal static string TitleAdaptWindowCheckoutTemplate
            {
                get { return "Vorlage auschecken"; }
            }

            internal static string TitleAdaptWindowCheckout
            {
                get { return "Auschecken"; }
            }

            internal static string TitleAdaptWindowCheckin
            {
                get { return "Einchecken"; }
            }

            internal static string MissingMandantText
            {
                // Same texts as in StringLocalizer, but held separately; changing one leaves the
                // other unchanged.
                get { return "Bitte wählen Sie einen Mandanten aus."; }
            }

            internal static string MissingMandantCaption
            {
                // Caption for the two missing-selection messages.
                get { return "Auswahl fehlt"; }
            }

            internal static string MissingJahresabschlussText
            {
                get { return "Bitte wählen Sie einen Jahresabschluss aus."; }
            }
        }

        internal static class Globals
        {
            internal static string MainDbLabel
            {
                get { return "Hauptdatenbank"; }
            }
        }
    }
}
