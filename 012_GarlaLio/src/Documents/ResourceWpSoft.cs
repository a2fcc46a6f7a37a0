namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the page on target values for the audit risk.
    /// </summary>
    internal static class ResourceWpSoft
    {
        internal static string SollvorgabenPRPage_TolerablesUrteilungsrisikoFehlt
        {
            get { return "Das tolerierbare Prüfungsrisiko fehlt."; }
        }

        /// <summary>
        /// Same "hoch" as BGB_PruefungService_UnternehmensRiskInHoch but a separate property, so
        /// the header and the risk level can change independently.
        /// </summary>
        internal static string SollvorgabenPRPage_PRRHighHeader
        {
            get { return "hoch"; }
        }

        internal static string BGB_PruefungService_UnternehmensRiskInNiedrige
        {
            // The three risk levels niedrig, mittel and hoch are separate properties; another
            // level needs a property of its own.
            get { return "niedrig"; }
        }

        internal static string BGB_PruefungService_UnternehmensRiskInMittel
        {
            get { return "mittel"; }
        }

        internal static string BGB_PruefungService_UnternehmensRiskInHoch
        {
            get { return "hoch"; }
        }
    }
}
