namespace GarlaLio.Documents
{
    /// <summary>
    /// The data report kinds of a customizable report page (CustomizableReport.GetReportType(), the
    /// int stored in the page document's setting) whose content is printed from its attachment
    /// (WpPrinter). No caller shows numbers, so the values follow the declaration order.
    /// </summary>
    public enum ReportDataType
    {
        AccountJournal,
        AccountJournalWithText,
        Articles,
        ArticlesTotals,
        AccountBalances
    }
}
