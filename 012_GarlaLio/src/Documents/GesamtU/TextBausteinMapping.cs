namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Texts and cell names of the page on the inherent risk of the business activity.
    /// </summary>
    internal static class TextBausteinMapping
    {
        internal static string Inh_Risiko_invAufwand
        {
            get { return "Hinweis zum Aufwand"; }
        }

        internal static string Inh_Risiko_Kalkulation
        {
            get { return "Inh_Risiko_Kalkulation"; }
        }
    }
}
