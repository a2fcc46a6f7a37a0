/*
 * Builds a four-column Excel table: two header rows with a blank first cell (the column names,
 * then the currency repeated), one styled total footer row, and a sum handler that calls
 * Function_SumTailFunction with the last column's index whenever a qualifying row changes.
 */
using System.Collections.Generic;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class Editable4ColumnsTableUrsprung2 : BaseExcelTable
    {
        public Editable4ColumnsTableUrsprung2(List<string> columnNames, string currency) : base(4)
        {
            NewRow = new RowSettings(1, 3);
            // columnNames needs at least three entries; shorter lists throw.
            HeaderRows.Add(ExcelRowViewModel(RowType.Header, CreateExcelCells("", columnNames[0], columnNames[1], columnNames[2])));
            HeaderRows.Add(ExcelRowViewModel(RowType.Header, CreateExcelCells("", currency, currency, currency)));
            BaseStaticRow footerRow = ExcelRowViewModel(RowType.Total, CreateExcelCells("", "", "", ""));
            footerRow.RowStyle = new RowStyle(new Dictionary<int, BrimeZoCellStyle>
            {
                { 1, BrimeZoCellStyles.T_ReadonlyLeftText },
                { 2, BrimeZoCellStyles.T_ReadonlyLeftText },
                { 3, BrimeZoCellStyles.RT_ReadonlyLeftText }
            });
            FooterRows.Add(footerRow);
            // Swaps in Function_Sum4 as the table's sum handler.
            this.Function_Sum = Function_Sum4;
        }

        protected void Function_Sum4(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows,
            BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            BaseEditableRow row = sourceRow as BaseEditableRow;
            // Because && binds tighter than ||, a null sourceRow also triggers the call.
            if (sourceRow == null || row != null && row.RowType == RowType.Regular &&
                row.GetControlCollection().ColumnNameIndexDictionary.ContainsKey(columnName))
            {
                // With four columns this passes index 3.
                allRows.Function_SumTailFunction(Settings.ColumnCount - 1);
            }
        }

    }
}
