namespace GarlaLio.Windows
{
    /// <summary>
    /// Texts of the data transfer dialogs.
    /// </summary>
    internal static class WpSoftStrings
    {
        /// <summary>
        /// Each DIALOG_CAPTION_ text has a DIALOG_MESSAGE_ partner with the same suffix.
        /// </summary>
        internal static string DIALOG_CAPTION_COMPLETE_TRANSFER_MODE_CONFIRMED
        {
            get { return "Vollständige Übertragung"; }
        }

        internal static string DIALOG_MESSAGE_COMPLETE_TRANSFER_MODE_CONFIRMED
        {
            get { return "Es werden alle Daten übertragen."; }
        }

        internal static string DIALOG_CAPTION_LOGO_FILES_IN_DMS_RESOURCE
        {
            get { return "Logodateien"; }
        }

        internal static string DIALOG_MESSAGE_LOGO_FILES_IN_DMS_RESOURCE
        {
            get { return "Die Logodateien liegen in der Dokumentenverwaltung."; }
        }

        internal static string DIALOG_CAPTION_GRUNDSAETZE_FILES_IN_DMS_RESOURCE
        {
            get { return "Grundsätze"; }
        }

        internal static string DIALOG_MESSAGE_GRUNDSAETZE_FILES_IN_DMS_RESOURCE
        {
            get { return "Die Dateien zu den Grundsätzen liegen in der Dokumentenverwaltung."; }
        }
    }
}
