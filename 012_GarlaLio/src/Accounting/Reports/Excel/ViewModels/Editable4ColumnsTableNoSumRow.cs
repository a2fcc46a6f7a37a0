/*
 * Builds a four-column editable table with two header rows, the three column names and then the
 * currency under each, and no footer row. Each qualifying edit reruns a sum over the data rows in
 * row mode.
 */
using GarlaLio.Models.Entities;
using MinoTia;
using System.Collections.Generic;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class Editable4ColumnsTableNoSumRow : BaseExcelTable
    {
        public Editable4ColumnsTableNoSumRow(List<string> columnNames, string currency) : base(4)
        {
            NewRow = new RowSettings(RowType.NewLineRow, RowStyles.NewLineRowStyle)
            {
                ReadonlyStyle = RowStyles.LastBoundColumnReadonlyStyle
            };

            this.DoWhenEditsOccur(Function_Sum4);

            // columnNames must hold at least three entries, and the first column's header is left
            // blank.
            HeaderRows.Add(CreateRow(RowType.HeaderRow, new object[] { "", columnNames[0], columnNames[1], columnNames[2] }));
            HeaderRows.Add(CreateRow(RowType.HeaderRow, new object[] { "", currency, currency, currency }));
        }

        protected void Function_Sum4(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // A null source row, or an edit to a named column of a normal row, triggers the sum;
            // other edits do nothing.
            if (sourceRow is null || sourceRow is BaseEditableRow row && row.IsRowType(RowType.NormalRow) && row.HasColumnName(columnName))
            {
                int dataRowsStartIndex = 2;
                int columnIndexOfRow = Settings.ColumnCount - 1;
                // Starts at row index 2, after the two headers, works on the last column
                // (ColumnCount - 1) and uses row mode instead of the extra index arguments.
                allRows.Function_Sum(dataRowsStartIndex, columnIndexOfRow, columnIndexOfRow, CalculationMode.Rows);
            }
        }
    }
}
