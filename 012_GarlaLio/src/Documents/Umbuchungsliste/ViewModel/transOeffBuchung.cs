namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    /// <summary>
    /// Message texts of the reclassification list (read as transOeffBuchung.X).
    /// </summary>
    internal static class transOeffBuchung
    {
        /// <summary>
        /// Caption of the reclassification list's message boxes.
        /// </summary>
        internal static string MessageOeffBuchungErrorCaption => "Umbuchungsliste";

        internal static string MessageOeffBuchungDeleteTargetCaption => "Zielkonto löschen";

        internal static string MessageOeffBuchungDeleteTargetText => "Soll das Zielkonto aus der Umbuchung entfernt werden?";

        internal static string MessageOeffBuchungSourceEqualTarget => "Bitte wählen Sie ein Quellkonto und Zielkonten, die sich voneinander unterscheiden.";

        /// <summary>
        /// The 255-character limit exists only in this text. It must be kept in line with the check
        /// that shows it.
        /// </summary>
        internal static string MessageOeffBuchungDescriptionMissing => "Bitte geben Sie eine Beschreibung mit höchstens 255 Zeichen ein.";

        internal static string MessageOeffBuchungBookingValueMissing => "Bitte geben Sie einen Buchungsbetrag ein.";

        /// <summary>
        /// Shown when the debit and credit totals differ.
        /// </summary>
        internal static string MessageOeffBuchungBookingValueSum => "Die Summen von Soll und Haben stimmen nicht überein.";

        internal static string MessageOeffBuchungENoneFinished => "Die Umbuchung kann nicht abgeschlossen werden.";

        /// <summary>
        /// Shown for a position whose booking amount is zero.
        /// </summary>
        internal static string MessageOeffBuchungZeroResetPosition => "Ohne Buchungsbetrag kann die Umbuchung nicht berücksichtigt werden.";

        internal static string MessageOeffBuchungFractionsNotAllowed => "Der Betrag ist nicht zulässig.";
    }
}
