namespace GarlaLio.Windows.FreezingWindow
{
    /// <summary>
    /// Texts of the freezing and password window.
    /// </summary>
    internal static class MessageBoxStrings
    {
        internal static string StrOpenWindowTitle
        {
            // The leading " - " joins this after a name, e.g. "Muster GmbH - Mandant öffnen".
            get { return " - Mandant öffnen"; }
        }

        internal static string StrFreezeWindowTitle
        {
            get { return " - Mandant einfrieren"; }
        }

        internal static string StrSetPasswordWindowTitlePrefix
        {
            // Used as prefix + name + StrSetPasswordWindowTitleSuffix, e.g. "Passwort für Admin
            // festlegen".
            get { return "Passwort für "; }
        }

        internal static string StrSetPasswordWindowTitleSuffix
        {
            get { return " festlegen"; }
        }

        internal static string StrSetPasswordWindowTitle
        {
            get { return "Passwort festlegen"; }
        }

        internal static string StrAuthenticateWindowTitle
        {
            get { return "Anmeldung"; }
        }

        internal static string StrDefaultWindowTitle
        {
            // Same " - " joining as the other title suffixes.
            get { return " - Bitte warten"; }
        }

        internal static string StrAuthenticationErrorCaption
        {
            get { return "Anmeldung fehlgeschlagen"; }
        }

        internal static string ErrorInvalidPassword_PleaseChange
        {
            // Ends in "in " so that a name follows, closed by StrAuthenticationErrorSuffix.
            get { return "Das Passwort ist ungültig. Bitte ändern Sie es in "; }
        }

        internal static string StrAuthenticationErrorSuffix
        {
            get { return "."; }
        }

        internal static string StrAuthenticationErrorUnfreeze
        {
            // Built like the password error: this text + name + StrAuthenticationErrorSuffix.
            get { return "Das Passwort ist falsch. Der Mandant bleibt eingefroren in "; }
        }

        internal static string StrWrongAuthentication
        {
            get { return "Benutzername oder Passwort ist falsch."; }
        }

        internal static string StrRepeatPasswordEmpty
        {
            get { return "Bitte wiederholen Sie das Passwort."; }
        }

        internal static string StrPasswordMismatch
        {
            get { return "Die Passwörter stimmen nicht überein."; }
        }

        internal static string StrUserNameIsEmpty
        {
            get { return "Bitte geben Sie den Benutzernamen ein."; }
        }

        internal static string ErrorPasswordLength
        {
            // {0} takes the minimum length via string.Format, e.g. 8 gives "mindestens 8 Zeichen".
            get { return "Das Passwort muss mindestens {0} Zeichen lang sein."; }
        }

        internal static string StrReasonEmpty
        {
            get { return "Bitte geben Sie einen Grund an."; }
        }
    }
}
