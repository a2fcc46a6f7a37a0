namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the Auftragsplanung page (read as Res.X).
    /// </summary>
    internal static partial class Res
    {
        internal static string AuftragsPlanungAbgeschlossen
        {
            get { return "Die Auftragsplanung kann nicht geöffnet werden: für diesen Jahresabschluss ist kein Prüfungsteam erfasst."; }
        }

        internal static string AuftragsPlanungAbgeschlossen_Titel
        {
            get { return "Auftragsplanung"; }
        }
    }
}
