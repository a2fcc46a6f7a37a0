namespace GarlaLio
{
    /// <summary>
    /// Texts of the main window's accounting and maintenance commands.
    /// </summary>
    internal static class AccountingText
    {
        /// <summary>
        /// Asked before the memory cleanup that Ctrl+G, C starts.
        /// </summary>
        internal const string ForceGcText = "Der Arbeitsspeicher wird jetzt bereinigt.";
    }
}
