namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the Prueffeld sub-pages (messages added to a page's signature).
    /// </summary>
    internal static partial class Res
    {
        internal static string CbNotVerified
        {
            get { return "Bitte in jeder Gruppe eine Auswahl treffen."; }
        }

        internal static string ProvideAllComments
        {
            get { return "Bitte alle Kommentare ausfüllen."; }
        }
    }
}
