namespace GarlaLio.Accounting.Reports.Excel
{
    public static partial class ExcelConstants
    {
        /// <summary>
        /// Parts of the report title BilanzBasicPage.SetReportTitle builds from the statement's
        /// title, subtitle, company and business year.
        /// </summary>
        public static readonly string SubtitleSeparator = " - ";
        public static readonly string TitleSeparator = ", ";
        public static readonly string PeriodPrefix = "";
        public static readonly string Rumpfgeschaeftsjahr = "Rumpfgeschäftsjahr";
        public static readonly string Geschaeftsjahr = "Geschäftsjahr";
        public static readonly string PeriodFrom = " vom ";
        public static readonly string PeriodTo = " bis ";

        /// <summary>
        /// No text of this build names the suffix the "TitleSuffix" setting adds, so it is empty
        /// (and an empty marker counts as already present).
        /// </summary>
        public static readonly string TitleSuffixMarker = "";
        public static readonly string TitleSuffix = "";
    }
}
