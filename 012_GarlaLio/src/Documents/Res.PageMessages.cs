namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the pages directly in Documents/ (messages added to a page's signature).
    /// </summary>
    internal static partial class Res
    {
        internal static string NotEditNotPossible
        {
            get { return "Die Seite ist schreibgeschützt und kann nicht bearbeitet werden."; }
        }

        /// <summary>
        /// Asks for exactly one choice, unlike ErrorNotSelected. Keep the two apart.
        /// </summary>
        internal static string SelectExactlyOneElement
        {
            get { return "Bitte genau eine Auswahl treffen."; }
        }

        internal static string AnyDateIsMissing
        {
            get { return "Bitte alle Datumsfelder ausfüllen."; }
        }

        /// <summary>
        /// One {0} slot: string.Format needs an argument, and without one it throws
        /// FormatException.
        /// </summary>
        internal static string RatingMissing
        {
            get { return "Bitte eine Bewertung auswählen: {0}"; }
        }

        internal static string MissingReasonOfNegativeEvaluation
        {
            get { return "Bitte die negative Bewertung begründen."; }
        }

        internal static string ErrorNotSelected
        {
            get { return "Bitte eine Auswahl treffen."; }
        }

        internal static string ErrorResultStatement
        {
            get { return "Bitte ein Ergebnis auswählen."; }
        }

        internal static string ReportingPeriodMissing
        {
            // Names both ends of the period; the date fields themselves are covered by
            // AnyDateIsMissing.
            get { return "Bitte den Berichtszeitraum (Beginn und Ende) angeben."; }
        }

        internal static string BasicInfoMessage
        {
            get { return "Bitte die Angaben prüfen und die Seite abzeichnen."; }
        }

        internal static string InvalidFieldsWarning
        {
            // States that the fields of a page that is not visible cannot be checked.
            get { return "Die Seite ist nicht sichtbar; ihre Felder können nicht geprüft werden."; }
        }
    }
}
