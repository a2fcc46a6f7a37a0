namespace GarlaLio.Reports.ExcelReports
{
    /// <summary>
    /// Texts and formats of the profit and loss Excel report.
    /// </summary>
    internal static class RpSoftRes
    {
        /// <summary>
        /// The export name carries the .xlsx extension; the output name below does not.
        /// </summary>
        internal static string GuV_ExportFilename
        {
            get { return "GuV.xlsx"; }
        }

        internal static string GuV_OutputFilename
        {
            get { return "GuV"; }
        }

        internal static string PageHeaderPeriod
        {
            // The period header is built as "Zeitraum vom " + start + " bis " + end.
            get { return "Zeitraum vom "; }
        }

        internal static string PageHeaderTo
        {
            get { return " bis "; }
        }

        internal static string ExcelReportPageOfPages
        {
            // &P and &N are Excel header/footer codes for the current page and the page count.
            get { return "Seite &P von &N"; }
        }

        internal static string ExcelColumnHeaderFormat
        {
            // "@" makes Excel treat column headers as text.
            get { return "@"; }
        }

        internal static string ExcelYearFormat
        {
            // The whole-number format prints a year without a thousands separator.
            get { return "0"; }
        }

        internal static string ExcelPreviousYearColumnFormat
        {
            // Two decimals with grouping, e.g. 1234.5 shows as 1,234.50.
            get { return "#,##0.00"; }
        }
    }
}
