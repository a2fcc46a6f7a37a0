namespace WpSoft.Properties
{
    /// <summary>
    /// Texts that files importing WpSoft.Properties read as Resources.
    /// </summary>
    internal static class Resources
    {
        internal static string ErrorCreatingJahresabschlussExistsHeader
        {
            get { return "Jahresabschluss anlegen"; }
        }

        internal static string ErrorCreatingJahresabschlussExistsText
        {
            get { return "Für dieses Jahr besteht bereits ein Jahresabschluss."; }
        }

        internal static string JahresabschlussSavingSucceededHeader
        {
            get { return "Jahresabschluss anlegen"; }
        }

        internal static string JahresabschlussSavingSucceededText
        {
            get { return "Der Jahresabschluss wurde gespeichert."; }
        }

        internal static string AttachmentsNewDropFile
        {
            get { return "Neue Datei hier ablegen"; }
        }
    }
}
