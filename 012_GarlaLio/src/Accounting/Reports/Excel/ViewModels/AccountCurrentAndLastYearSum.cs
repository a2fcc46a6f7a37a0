/*
 * Supplies one report grid row whose account-name, current-year and last-year cells come from this
 * object, with the year figures held as numbers. The row type given at construction is passed to
 * the base row.
 */
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class AccountCurrentAndLastYearSum : BaseExcelRow
    {
        public AccountCurrentAndLastYearSum(RowType rowType) : base(rowType) { }

        public string AccountName { get => ""; set { } }
        public double CurrentYear {get; set; }
        public double LastYear { get; set; }

        /// <summary>
        /// 单元格内容
        /// </summary>
        public override object GetCellContent(BrimeZoGridCellArgs args)
        {
            if (args.ColumnIndex == (int)(ExcelBillColumn.AccountNameAndCodeName))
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
