namespace GarlaLio
{
    /// <summary>
    /// Captions of the account editor and the print dialog.
    /// </summary>
    internal static class Ressource
    {
        internal static string tt_createAccount
        {
            get { return "Konto anlegen"; }
        }

        internal static string CaptionAllPagesDocument
        {
            get { return "Alle Seiten des Dokuments"; }
        }
    }
}
