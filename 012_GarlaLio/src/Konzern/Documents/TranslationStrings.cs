namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Hints of the consolidation scope page.
    /// </summary>
    internal static class TranslationStrings
    {
        /// <summary>
        /// These are German literals returned as they stand. Nothing here goes through
        /// LocalizationManager, so the UI culture never changes them.
        /// </summary>
        internal static string Hint_EmptyCompanies
        {
            get { return "Es sind keine Unternehmen erfasst."; }
        }

        internal static string Hint_NotAllCompaniesArePresent
        {
            get { return "Es sind nicht alle Unternehmen erfasst."; }
        }

        internal static string Hint_SubsidariesNotAllSet
        {
            get { return "Nicht für alle Tochterunternehmen sind die Angaben vollständig."; }
        }
    }
}
