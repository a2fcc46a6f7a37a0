namespace GarlaLio.Windows
{
    /// <summary>
    /// Texts of the data transfer status bar.
    /// </summary>
    internal static class StatusBarStrings
    {
        internal static string LABEL_FILES_PROGRESS
        {
            // One text per transfer state: in progress, done and failed.
            get { return "Dateien werden übertragen"; }
        }

        internal static string LABEL_FILES_DONE
        {
            get { return "fertig"; }
        }

        internal static string LABEL_FILES_FAILED
        {
            get { return "fehlgeschlagen"; }
        }
    }
}
