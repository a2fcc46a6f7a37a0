namespace GarlaLio
{
    internal partial class MainWindow
    {
        /// <summary>
        /// Whether the reminder on keeping to the commercial register (HRB) data is ignored; nothing sets it.
        /// </summary>
        public static bool ShowAdherenceToHrbIgnoReminder { get; set; }

        /// <summary>
        /// Copied from ShowAdherenceToHrbIgnoReminder when the Konzern related-party page is built; the page's
        /// answer evaluation runs only while it is set.
        /// </summary>
        public static bool DontShowAnywayToTransfer { get; set; }
    }
}
