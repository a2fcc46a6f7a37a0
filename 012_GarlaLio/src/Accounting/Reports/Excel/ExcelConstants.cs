/*
 * Shared formats and marker values for the Excel report tables: two date patterns, the new-row
 * prompt, and an invalid-value sentinel double with an empty invalid-sum text.
 */
namespace GarlaLio.Accounting.Reports.Excel
{
    public static partial class ExcelConstants
    {
        public static readonly string DateFormat = "dd.MM.yyyy";
        public static readonly string DateWithoutYearFormat = "dd.MM.";
        public static readonly string NewRowText = "Klicken zum hinzufügen ..";
        /// <summary>
        /// Editable2ColumnsTable passes this sentinel as each numeric argument of the footer row it
        /// creates.
        /// </summary>
        public static readonly double InvalidDoubleValue = -123456789.0;
        public static readonly string InvalidSum = "";
        /// <summary>Suffix of the text-template resource with the merged user-defined texts.</summary>
        public static readonly string MergedUserDefinedTextsPostfix = "_Merged";
    }
}
