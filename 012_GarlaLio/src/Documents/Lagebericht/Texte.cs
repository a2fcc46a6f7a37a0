namespace GarlaLio.Documents.Lagebericht
{
    /// <summary>
    /// Indicators of the page on the basic audit of the management report.
    /// </summary>
    internal static class Texte
    {
        internal static string POINT_VIII_BESCHREIBUNG_WEITERE_PRUEFUNGEN_HINWEIS_NICHT_ABGESCHLOSSEN
        {
            get { return "Die weiteren Prüfungshandlungen (Punkt VIII) sind nicht abgeschlossen."; }
        }

        internal static string INVALID_INPUT
        {
            get { return "Die Eingaben sind ungültig."; }
        }

        internal static string REGUIREMENTS_NOT_FULFILLED
        {
            get { return "Die Anforderungen sind nicht erfüllt."; }
        }
    }
}
