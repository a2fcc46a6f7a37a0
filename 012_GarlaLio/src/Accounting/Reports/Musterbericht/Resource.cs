namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Texts of the model audit report pages that no resource of this product holds.
    /// </summary>
    internal static class Resource
    {
        /// <summary>Prefix of the chapter's default text files, as the older copy (Documents/Musterbericht) names it.</summary>
        internal static string Musterbericht_OrdnungsmaessigkeitRechnungslegung
        {
            get { return "OrdnungsmaessigkeitRechnungslegung"; }
        }

        internal static string Musterbericht_Hinweis
        {
            get { return "Dieser Bereich kann hier nicht geändert werden."; }
        }

        internal static string Vortrag_Reset
        {
            get { return "Hinweis"; }
        }

        internal static string messageInfoNotPossibleText
        {
            get { return "Dieser Bereich kann hier nicht geändert werden."; }
        }

        internal static string messageInfoNotPossibleTitle
        {
            get { return "Hinweis"; }
        }
    }

    /// <summary>
    /// The program's encoded texts under the name the model audit report pages read them; the
    /// encoded table is not part of this build (Holders.StringPool).
    /// </summary>
    internal static class Sprachhilfe
    {
        internal static string Get(int index)
        {
            return Holders.StringPool.ReadPackedString(index);
        }
    }
}
