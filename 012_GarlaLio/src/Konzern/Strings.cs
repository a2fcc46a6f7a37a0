namespace GarlaLio.Konzern
{
    /// <summary>
    /// Texts of the group-audit pages, selectors and subsidiary categories.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// These are fixed German literals that do not follow the UI culture, unlike the
        /// LocalizationManager lookups in the migration.
        /// </summary>
        internal static string Banks
        {
            get { return "Banken"; }
        }

        internal static string Properties
        {
            get { return "Immobilien"; }
        }

        internal static string Participations
        {
            get { return "Beteiligungen"; }
        }

        internal static string Submerged
        {
            get { return "Ausgebucht"; }
        }

        internal static string Terminated
        {
            get { return "Beendigt"; }
        }

        /// <summary>
        /// This is the title for TooManyCheckables_Text below. The two are linked by name only.
        /// </summary>
        internal static string TooManyCheckables
        {
            get { return "Zu viele Einträge ausgewählt"; }
        }

        internal static string TooManyCheckables_Text
        {
            get { return "Bitte wählen Sie nur einen Eintrag aus."; }
        }

        internal static string DOC_CloseKeyFigureIndicator_Title
        {
            get { return "Bereich gesperrt"; }
        }

        internal static string DOC_CloseKeyFigureIndicator_Msg
        {
            get { return "Dieser Bereich ist gesperrt, solange der Konsolidierungsschritt nicht aktiv ist."; }
        }

        internal static string DOC_TheDocumentCannotBeFinished
        {
            get { return "Das Dokument kann nicht abgeschlossen werden: Bitte wählen Sie eine der Optionen aus."; }
        }

        internal static string SectionGesamtUI361
        {
            // The wording matches the name key the migration uses for the
            // KontrollenImKonsolidierungsprozess document, but the two are not linked. Editing one
            // leaves the other unchanged.
            get { return "Kontrollen im Konsolidierungsprozess"; }
        }

        internal static string MissingW3130
        {
            // The section number 23 is written into the text, so renumbering that section requires
            // a change here.
            get { return "Bitte wählen Sie in Abschnitt 23 eine Option aus."; }
        }
    }
}
