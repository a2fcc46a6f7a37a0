namespace ReportGenerator.ReportViewModels
{
    /// <summary>
    /// Texts of the balance sheet overview.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string CHAR_SPACE
        {
            get { return " "; }
        }

        internal static string DASH_STRING
        {
            get { return "-"; }
        }

        internal static string ALTERNATIVE_VALUE_STRING
        {
            get { return "0"; }
        }

        internal static string DEFAULT_VALUE_STRING
        {
            get { return ""; }
        }

        /// <summary>
        /// Opens a bracket after a name and closes with SYMBOL_DIVISION_END, e.g. "Umsatz" + " (" +
        /// "x" + ")".
        /// </summary>
        internal static string SYMBOL_DIVISION
        {
            get { return " ("; }
        }

        internal static string SYMBOL_DIVISION_END
        {
            get { return ")"; }
        }

        /// <summary>
        /// Shown when the balance sheet has no positions.
        /// </summary>
        internal static string WPID_8042141
        {
            get { return "Die Bilanz enthält keine Positionen."; }
        }
    }
}
