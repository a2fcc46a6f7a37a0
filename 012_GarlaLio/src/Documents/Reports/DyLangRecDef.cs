namespace GarlaLio.Documents.Reports
{
    /// <summary>
    /// Texts of the target/actual time report.
    /// </summary>
    internal static class DyLangRecDef
    {
        /// <summary>
        /// Composite format strings: string.Format must get one argument for {0}. A literal brace
        /// added to the text would have to be doubled.
        /// </summary>
        internal static string lb_sollstunden
        {
            get { return "Sollstunden: {0}"; }
        }

        internal static string lb_iststunden
        {
            get { return "Iststunden: {0}"; }
        }

        /// <summary>
        /// The only text of this report without a {0} placeholder.
        /// </summary>
        internal static string lb_anwesenheit_ok
        {
            get { return "Anwesenheit in Ordnung"; }
        }

        internal static string lb_differenzprojekt
        {
            get { return "Differenz zum Projekt: {0}"; }
        }

        internal static string lb_abwesenheit_zutragen
        {
            get { return "Abwesenheit nachzutragen: {0}"; }
        }
    }
}
