/*
 * Builds an editable six-column Excel table with one sum footer row, and registers a handler that
 * recomputes totals over every column when a bound row changes or when it is invoked without a
 * source row.
 */
using MinoTia;
using System.Collections.Generic;
using System.Linq;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class Editable6ColumnsTable : BaseExcelTable
    {
        public Editable6ColumnsTable()
            : base(TableType.Editable)
        {
            NewRow = new RowSettings(RowType.Bound, RowStyles.EditableBound)
                .Update(RowStyles.LastBoundColumnReadonlyStyle);

            AddFunction(Function_Sum6);

            FooterRows.Add(NewStaticRow(RowType.Sum, "", "", "", "", "", ""));
        }

        public Editable6ColumnsTable(List<string> columnNames, List<string> units)
            : this()
        {
            // Exactly six entries are read from each list: shorter lists throw
            // ArgumentOutOfRangeException and extra entries are ignored.
            HeaderRows.Add(NewStaticRow(RowType.Header,
                columnNames[0], columnNames[1], columnNames[2], columnNames[3], columnNames[4], columnNames[5]));

            HeaderRows.Add(NewStaticRow(RowType.HeaderUnits,
                units[0], units[1], units[2], units[3], units[4], units[5]));
        }

        protected void Function_Sum6(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // Recalculates only with no source row, or when the changed row is a bound editable
            // row containing the edited column.
            if (sourceRow == null || ((sourceRow as BaseEditableRow) != null && (sourceRow as BaseEditableRow).IsRowType(RowType.Bound) && (sourceRow as BaseEditableRow).ContainsColumn(columnName)))
            {
                var firstRow = 0;
                // Both variables hold column indices: with ColumnCount 6 the call receives 0, 5,
                // 5, 0, 5.
                var lastRow = Settings.ColumnCount - 1;
                allRows.UpdateColumnTotals(firstRow, lastRow, lastRow, firstRow, lastRow);
            }
        }
    }
}
