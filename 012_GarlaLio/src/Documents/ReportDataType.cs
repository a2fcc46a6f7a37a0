namespace GarlaLio.Documents
{
    /// <summary>
    /// The data report kinds of a customizable report page (CustomizableReport.GetReportType(), the
    /// int stored in the page document's setting) whose content is printed from its attachment
    /// (WpPrinter). 0 is the report type without an attachment (CustomizableReport.GetAttachment
    /// finds the combined attachment only for a type other than 0, and GetReportType gives 0 when no
    /// type is stored), so these kinds count from 1 in declaration order.
    /// </summary>
    public enum ReportDataType
    {
        AccountJournal = 1,
        AccountJournalWithText,
        Articles,
        ArticlesTotals,
        AccountBalances
    }
}
