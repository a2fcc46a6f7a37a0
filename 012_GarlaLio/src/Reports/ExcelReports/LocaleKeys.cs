namespace GarlaLio.Reports.ExcelReports
{
    /// <summary>
    /// Texts and the amount format of the balance sheet Excel report.
    /// </summary>
    internal static class LocaleKeys
    {
        internal static string BILANZ_VARIABLE_REPORT
        {
            get { return "Bilanz"; }
        }

        internal static string TROPHAEE_BUILD_BILANZ
        {
            get { return "Bilanz"; }
        }

        internal static string DATE
        {
            get { return "Datum"; }
        }

        internal static string PRINT_BILANZ_EURO
        {
            get { return "#,##0.00 €"; }
        }
    }
}
