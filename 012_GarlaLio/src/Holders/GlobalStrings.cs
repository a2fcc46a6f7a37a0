namespace Holders
{
    /// <summary>
    /// Setting keys and texts of the Outlook import.
    /// </summary>
    internal static class GlobalStrings
    {
        /// <summary>
        /// Each getter returns a constant literal and holds no state.
        /// </summary>
        internal static string Setting_EmailProgram
        {
            get { return "EmailProgram"; }
        }

        internal static string Setting_Procedure
        {
            get { return "Procedure"; }
        }

        internal static string Location_Outlook_Import
        {
            get { return "Outlook-Import"; }
        }

        /// <summary>
        /// These are German sentences for the user, not lookup keys. Changing the wording affects
        /// only what is displayed.
        /// </summary>
        internal static string Message_ClosingWords_OutlookImport
        {
            get { return "Der Import aus Outlook ist abgeschlossen."; }
        }

        internal static string Message_UnableToImportDataDueToRunningOutlook
        {
            get { return "Die Daten können nicht importiert werden, solange Outlook läuft. Bitte schließen Sie Outlook."; }
        }

        internal static string MessageTitle_UnableToImport
        {
            get { return "Import nicht möglich"; }
        }
    }
}
