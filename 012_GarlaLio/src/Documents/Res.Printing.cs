namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the print dialog (WindowDialogDrucken).
    /// </summary>
    internal static partial class Res
    {
        /// <summary>
        /// General error caption, shared across the print dialog's message boxes.
        /// </summary>
        internal static string DIALOG_MESSAGE_ERROR
        {
            get { return "Fehler"; }
        }

        internal static string DLG_DOKUMENT_DRUCKEN_TITLE
        {
            get { return "Dokumente drucken"; }
        }

        internal static string PRINTDIALOG_PDFERSTELLUNG
        {
            // The two progress texts end with " ..." and are shown while the work runs.
            get { return "PDF-Dateien werden erstellt ..."; }
        }

        internal static string PRINTDIALOG_DRUCKVORBEREITUNG
        {
            get { return "Druck wird vorbereitet ..."; }
        }
    }
}
