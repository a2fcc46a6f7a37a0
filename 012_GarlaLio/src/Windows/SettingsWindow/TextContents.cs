namespace GarlaLio.Windows.SettingsWindow
{
    /// <summary>
    /// Texts of the settings window.
    /// </summary>
    internal static class TextContents
    {
        internal static string DMS_MESSAGEBOX_TITLE
        {
            get { return "Dokumentenverwaltung"; }
        }

        internal static string CYTERIX_PWD
        {
            // Reading this always throws NotSupportedException, so it yields no text.
            get { throw new global::System.NotSupportedException("The vendor password is not part of this build."); }
        }

        internal static string ACCESS_MANAGEMENT_HAS_BEEN_DEACTIVATED
        {
            get { return "Die Zugriffsverwaltung wurde deaktiviert."; }
        }

        internal static string ACCESS_MANAGEMENT_HAS_BEEN_ACTIVATED
        {
            get { return "Die Zugriffsverwaltung wurde aktiviert."; }
        }

        internal static string ACCESS_MANAGEMENT_ACTIVATION_TITLE
        {
            get { return "Zugriffsverwaltung"; }
        }

        internal static string ACCESS_MANAGEMENT_DEACTIVATION_ERROR
        {
            // Same text as PASSWORD_INCORRECT_MSGBOX; they are separate properties, so each can
            // change on its own.
            get { return "Das Passwort ist falsch."; }
        }

        internal static string ACCESS_MANAGEMENT_DEACTIVATION_ERROR_TITLE
        {
            // Same title as ACCESS_MANAGEMENT_ACTIVATION_TITLE, kept as its own property.
            get { return "Zugriffsverwaltung"; }
        }

        internal static string CHOOSE_LOGO
        {
            get { return "Logo auswählen"; }
        }

        internal static string DELETED_PASSWORD
        {
            get { return "Das Passwort wurde gelöscht."; }
        }

        internal static string PASSWORD_MANAGEMENT
        {
            get { return "Passwortverwaltung"; }
        }

        internal static string FOU_PASSWORD
        {
            get { return "Neues Passwort festlegen"; }
        }

        internal static string PWD_MODIFICATION_SUCCESSFULL
        {
            get { return "Das Passwort wurde geändert."; }
        }

        internal static string PASSWORD_INCORRECT_MSGBOX
        {
            get { return "Das Passwort ist falsch."; }
        }
    }
}
