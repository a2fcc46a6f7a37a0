/*
 * Builds a four-column editable table and recomputes sums whenever cells are edited. It has two
 * header rows, the three column names and then the currency under each, with the first column left
 * blank. A blank footer row follows the headers.
 */
using GarlaLio.Models.Entities;
using MinoTia;
using System.Collections.Generic;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class Editable4ColumnsTable : BaseExcelTable
    {
        public Editable4ColumnsTable(List<string> columnNames, string currency) : base(4)
        {
            NewRow = new RowSettings(RowType.NewLineRow, RowStyles.NewLineRowStyle)
            {
                ReadonlyStyle = RowStyles.LastBoundColumnReadonlyStyle
            };

            // Registers the sum routine to run after edits, before the header and footer rows are
            // added.
            this.DoWhenEditsOccur(Function_Sum4);

            HeaderRows.Add(CreateRow(RowType.HeaderRow, new object[] { "", columnNames[0], columnNames[1], columnNames[2] }));
            HeaderRows.Add(CreateRow(RowType.HeaderRow, new object[] { "", currency, currency, currency }));
            FooterRows.Add(CreateRow(RowType.FooterRow, new object[] { "", "", "", "" }));
        }

        protected void Function_Sum4(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // Recalculates only when there is no source row, or when a named column of a normal
            // row changed; edits to header or footer rows are ignored.
            if (sourceRow is null || sourceRow is BaseEditableRow row && row.IsRowType(RowType.NormalRow) && row.HasColumnName(columnName))
            {
                // Index 2 skips past the two header rows the constructor adds.
                int dataRowsStartIndex = 2;
                int columnIndexOfRow = Settings.ColumnCount - 1;
                allRows.Function_Sum(dataRowsStartIndex, columnIndexOfRow, columnIndexOfRow, dataRowsStartIndex, columnIndexOfRow);
            }
        }
    }
}
