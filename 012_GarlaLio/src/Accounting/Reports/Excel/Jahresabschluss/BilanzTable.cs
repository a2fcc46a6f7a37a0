/*
 * Builds the rows of a balance-sheet table with four sum columns. Each call to AddExcelRow appends
 * one row to WpEditableRows, and the column positions are derived from the base class's column
 * count.
 */
using System.Windows;
using System.Windows.Media;
using GarlaLio.Accounting.Reports.Excel.ViewModels;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
    public class BilanzTable : BaseExcelTable
    {
        public BilanzTable(int totalColumns) : base(totalColumns)
        {
        }

        /// <summary>
        /// The column count is read from the base class Settings rather than from the constructor
        /// argument.
        /// </summary>
        public int TotalColumns => Settings.ColumnCount;

        /// <summary>
        /// The four sum columns are the last four; with 10 columns they are indices 6 to 9.
        /// </summary>
        public int FirstSumColIndex => TotalColumns - 4;

        /// <summary>
        /// The separator sits directly before the first sum column; with 10 columns it is index 5.
        /// </summary>
        public int SumSeparatorIndex => TotalColumns - 5;

        public Style SeparatorEmptyRowStyle { get; set; }

        public Brush SeparatorBackground { get; set; }

        public bool HideSum4 { get; set; }

        public void AddExcelRow(int level, string number, string text, object sum1, object sum2,
            object sum3, object sum4, BilanzRowType bilanzRowType)
        {
            // Level 0 wird per Excel NameManager ausgeblendet,
            // doch leider sind underminus Level 0 nicht ausgeblendet,
            // deshalb alle Zeilen ohne Konto und Number auf Level 1 setzen
            if (string.IsNullOrWhiteSpace(number))
            {
                // The level is forced to 1 only when both number and text are blank; a row with
                // text but no number keeps the level it was given.
                if (string.IsNullOrWhiteSpace(text))
                {
                    level = 1;
                }
            }

            WpEditableRows.Add(CreateRow(level, bilanzRowType, number, text, sum1, sum2, sum3, sum4));
        }
    }
}
