namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Plausibility messages of the debt consolidation page.
    /// </summary>
    internal static class StringsKo
    {
        internal static string PlausiKeineBilanzIAS27
        {
            get { return "Es liegt keine Bilanz nach IAS 27 vor."; }
        }

        internal static string PlausiK4NichtPruefpflichtigK6GegenseitigeBeteiligung
        {
            get { return "Nicht prüfungspflichtig, aber gegenseitige Beteiligung angegeben."; }
        }
    }
}
