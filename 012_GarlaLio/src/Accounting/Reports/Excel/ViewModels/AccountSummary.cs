/*
 * Describes one report summary row that shows a label, a currency and a numeric value, and also
 * styles it. GetCellStyle builds on the base style, and GetCellContent picks the value for each
 * column. Both methods match on grid_control_column_index rather than ColumnIndex.
 */
using MinoTia;
using System.Windows;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class AccountSummary : BaseExcelRow
    {
        public override BrimeZoCellStyle GetCellStyle(BrimeZoGridCellArgs args)
        {
            var currentCellStyle = base.GetCellStyle(args);
            // Footer rows get the red style added on top of the base style. This runs before the
            // alignment step below, so a footer's name cell gets both.
            if (this.RowType == (RowType)(RowType.Footer))
            {
                currentCellStyle = currentCellStyle.AppendCellStyle(MinoTia.BrimeZoCellStyle.NormalRedCellStyle);
            }
            if (args.grid_control_column_index == (int)(ExcelBillColumn.AccountNameAndCodeName))
            {
                currentCellStyle = currentCellStyle.AppendCellStyle(HorizontalAligment: TextAlignment.Left);
            }

            return currentCellStyle;
        }

        /// <summary>
        /// 单元格内容
        /// </summary>
        public override object GetCellContent(BrimeZoGridCellArgs args)
        {
            if (args.grid_control_column_index == (int)(ExcelBillColumn.AccountNameAndCodeName))
            {
                return this.Text;
            }
            else if (args.grid_control_column_index == (int)ExcelBillColumn.Currency)
            {
                return this.Currency;
            }
            else if (args.grid_control_column_index == (int)ExcelBillColumn.Value)
            {
                return this.Value;
            }

            // Any other column gets null content.
            return null;
        }
        public string Text { get; set; }
        public string Currency { get; set; }
        public double Value { get; set; }
    }
}
