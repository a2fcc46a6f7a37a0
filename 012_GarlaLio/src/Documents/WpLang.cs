namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the print selection page.
    /// </summary>
    internal static class WpLang
    {
        internal static string Undefined
        {
            // Tree label for documents with no assignment.
            get { return "Nicht zugeordnet"; }
        }

        internal static string TreeHeader_Document
        {
            get { return "Dokument"; }
        }

        internal static string AppendixE_MarkAllHeader
        {
            get { return "Alle markieren"; }
        }

        internal static string AskForPrinterErr
        {
            // Shown together with AskForPrinterErrTitle as its title.
            get { return "Es wurde kein Drucker gefunden."; }
        }

        internal static string AskForPrinterErrTitle
        {
            get { return "Drucken"; }
        }
    }
}
