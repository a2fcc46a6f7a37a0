namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    /// <summary>
    /// Column captions of the fixed-asset tables.
    /// </summary>
    internal static class LocalizedStrings
    {
        /// <summary>
        /// Each caption is fixed German text, and no culture is consulted.
        /// </summary>
        internal static string StockValuation_FixedAssetsReport_DepreciationStart
        {
            get { return "Beginn der Abschreibung"; }
        }

        internal static string StockValuation_FixedAssetsReport_DepreciationMethod
        {
            get { return "Abschreibungsmethode"; }
        }

        internal static string StockValuation_FixedAssetsReport_DepreciationStartValue
        {
            get { return "Anschaffungswert"; }
        }

        internal static string StockValuation_FixedAssetsReport_Depreciation
        {
            get { return "Abschreibung"; }
        }

        /// <summary>
        /// Ends with "zum", so the caption reads complete only with a date after it.
        /// </summary>
        internal static string StockValuation_FixedAssetsReport_DepreciationStartValueDate
        {
            get { return "Buchwert zum"; }
        }
    }
}
