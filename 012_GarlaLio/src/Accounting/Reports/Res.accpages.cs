namespace GarlaLio.Documents
{
    /// <summary>
    /// Texts of the accounting report pages (Accounting/Reports).
    /// </summary>
    internal static partial class Res
    {
        /// <summary>Note on the read-only review page of the HGrG questions (PruefungHGrG53Page).</summary>
        internal static string PruefungHGrG53_Note
        {
            get { return "Nur zur Ansicht: Eingaben auf dieser Seite werden nicht gespeichert."; }
        }

        /// <summary>Shown when a locked control of PruefungHGrG53Page is clicked.</summary>
        internal static string PruefungHGrG53_ReadOnly
        {
            get { return "Diese Seite ist schreibgeschützt und kann hier nicht bearbeitet werden."; }
        }

        internal static string PruefungHGrG53_ReadOnlyTitle
        {
            get { return "Hinweis"; }
        }
    }
}
