/*
 * Holds one report grid row whose account-name, current-year and last-year cells may carry any
 * object, such as text in place of a number. GetCellContent returns the object as it was set for
 * the column the grid asks about.
 */
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class AccountCurrentAndLastYearText : BaseExcelRow
    {
        public object AccountName { get; set; }
        public object CurrentYear { get; set; }
        public object LastYear { get; set; }

        /// <summary>
        /// 单元格内容
        /// </summary>
        public override object GetCellContent(BrimeZoGridCellArgs args)
        {
            if (args.ColumnIndex == (int)ExcelBillColumn.AccountNameAndCodeName)
            {
                return this.AccountName;
            }
            else if (args.ColumnIndex == (int)ExcelBillColumn.CurrentYearSum)
            {
                return this.CurrentYear;
            }
            else if (args.ColumnIndex == (int)ExcelBillColumn.LastYearSum)
            {
                return this.LastYear;
            }

            // Any other column gets null content.
            return null;
        }
    }
}
