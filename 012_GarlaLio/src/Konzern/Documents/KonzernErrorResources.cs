namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Messages of the page on the audit of the group companies' financial statements.
    /// </summary>
    internal static class KonzernErrorResources
    {
        internal static string StatusSelectionMustNotBeNull
        {
            get { return "Bitte wählen Sie einen Status aus."; }
        }

        internal static string ConsolidatedFinacialStatementAudited
        {
            get { return "Der Konzernabschluss wurde geprüft."; }
        }

        internal static string NotAuditedByUsedConsolidatedFinacialStatementAudited
        {
            get { return "Der Abschluss wurde nicht geprüft, aber im geprüften Konzernabschluss verwendet."; }
        }
    }
}
