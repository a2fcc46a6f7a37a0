namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Messages of the sample report main page.
    /// </summary>
    internal static class UserMessages
    {
        /// <summary>
        /// All texts are fixed German, and none depends on culture.
        /// </summary>
        internal static string MusterBerichtCanBePrinted
        {
            get { return "Der Musterbericht kann jetzt gedruckt werden."; }
        }

        /// <summary>
        /// Returns only the title "Prüfungsbericht", not a sentence.
        /// </summary>
        internal static string AccountingReportCanNowBePrinted
        {
            get { return "Prüfungsbericht"; }
        }

        /// <summary>
        /// The value is the property's own name, unchanged.
        /// </summary>
        internal static string ReplaceWithRtfText
        {
            get { return "ReplaceWithRtfText"; }
        }

        internal static string UserMustAddStandardAttachmentsToHaveCompleteMusterbericht
        {
            get { return "Bitte fügen Sie die Standardanlagen hinzu, damit der Musterbericht vollständig ist."; }
        }

        internal static string CompleteMusterbericht
        {
            get { return "Musterbericht vervollständigen"; }
        }
    }
}
