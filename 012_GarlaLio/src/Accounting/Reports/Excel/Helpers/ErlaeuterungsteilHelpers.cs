using GarlaLio.Documents;

namespace GarlaLio.Accounting.Reports.Excel.Helpers
{
    /// <summary>Names the rows of the Erlaeuterungsteil pages use.</summary>
    public static class WpHelpers
    {
        /// <summary>Name of the radio of a user-defined row that shows the row (the "yes" radio of the program's yes/no pairs).</summary>
        public const string HashNameRadio = "RadioCheckBoxYes";
    }

    public static class FussnotesHelpers
    {
        /// <summary>
        /// Step InitPage runs after the rows are set up. No file shows what footnote 44 of sheet 2
        /// changes on a page, so it changes nothing.
        /// </summary>
        public static void Fussnote44Sheet2(WpBasicPage page)
        {
        }
    }
}
