namespace ReportGenerator.ReportViewModels
{
    /// <summary>
    /// Headlines of the balance sheet overview.
    /// </summary>
    internal static class HelperResource
    {
        internal static string CreateOveriewBilanz_AddItemToRowOverview
        {
            get { return "Aktiva"; }
        }

        internal static string CreateOveriewBilanz_SetSumCell
        {
            get { return "Passiva"; }
        }
    }
}
