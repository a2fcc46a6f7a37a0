/*
 * Two three-column editable tables for Excel-style report grids, each of which registers a
 * recalculation function with BaseExcelTable. Editable3ColumnsTable keeps a final-sum footer row
 * and recalculates columns 1 and 2 through CalculateSumForColumn. PartiallyEditable3ColumnsTable
 * assigns row settings to stored rows from their cell flags and empty cells. It then sums editable
 * rows section by section into partial-sum rows and a final-sum row. Both functions run on a full
 * recalculation, signalled by a null source row, or when an editable row's Col1Value or Col2Value
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    class Editable3ColumnsTable : BaseExcelTable
    {
        public Editable3ColumnsTable()
            : base(3)
        {
            NewRow = new RowSettings(0, 3);

            AddFunction(Function_Sum3);

            // The footer row has the FinalSum type and starts with three empty cells.
            this.FooterRows.Add((BaseEditableRow)CreateStaticRow(RowType.FinalSum, "", "", ""));
        }

        protected static void Function_Sum3(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // Edits in other columns or in rows that are not editable leave the sums unchanged.
            if (sourceRow == null || (sourceRow is BaseEditableRow && (sourceRow as BaseEditableRow).Has(RowType.EditableRow) && (columnName == "Col1Value" || columnName == "Col2Value")))
            {
                CalculateSumForColumn(allRows, 1);
                CalculateSumForColumn(allRows, 2);
            }
        }
    }

    class PartiallyEditable3ColumnsTable : BaseExcelTable
    {
        public PartiallyEditable3ColumnsTable()
            : base(3)
        {
            NewRow = new RowSettings(0, 3);


            AddFunction(Function_Partial_Sum3);
        }

        /// <summary>
        /// When the base class finds no settings for a stored row, the flags of all its cells are
        /// combined with a bitwise OR. A single cell flagged PartialSum therefore makes the whole
        /// row a partial-sum row.
        /// </summary>
        protected override RowSettings TryFindRowSettings(int index, List<GarlaLio.Models.Entities.WpExcelCell> cells, bool isNewRow)
        {
            RowSettings result = base.TryFindRowSettings(index, cells, isNewRow);
            if (result == null && !isNewRow)
            {
                // no result found, no new row, maybe it's a special row
                Models.Entities.WpCellFlags reducedFlag = Models.Entities.WpCellFlags.None;
                foreach (var curCell in cells)
                {
                    reducedFlag = reducedFlag | curCell.CellFlags;
                }

                if ((reducedFlag & Models.Entities.WpCellFlags.PartialSum) == Models.Entities.WpCellFlags.PartialSum)
                {
                    // Partial sum line found
                    result = DefaultRows.FirstOrDefault(r => (r.RowType & RowType.PartialSum) == RowType.PartialSum);
                }
                else
                {
                    // Maybe, there is no cell at column 3
                    // -> User enters text at column 1 and this should start a
                    // column editable row with Columns 2 editable
                    if (cells.Any(c => c.ColumnIndex == 2 && string.IsNullOrEmpty(c.Content)))
                    {
                        result = DefaultRows.FirstOrDefault(s => s.RowStyle == RowStyles.Column2ReadonlyStyle);
                    }

                    // Maybe, there is no cell at column 2
                    // -> User enters text at column 1 and this should start a
                    // expense row with all columns editable
                    if (cells.Any(c => c.ColumnIndex == 1 && string.IsNullOrEmpty(c.Content)))
                    {
                        // Column indices are zero-based. If both cells are empty, this check runs
                        // last and its style wins.
                        result = DefaultRows.FirstOrDefault(s => s.RowStyle == RowStyles.Column1ReadonlyStyle);
                    }
                }


            }

            return result;
        }

        /// <summary>
        /// The result depends on row order, because sums are carried from top to bottom.
        /// </summary>
        protected static void Function_Partial_Sum3(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            if (sourceRow == null || (sourceRow is BaseEditableRow && (sourceRow as BaseEditableRow).Has(RowType.EditableRow) && (columnName == "Col1Value" || columnName == "Col2Value")))
            {
                double curPartialSum = 0;
                double curSum = 0;

                // Example: editable rows with column 1 values 10 and 5, then a partial-sum row,
                // then an editable row with column 2 value 7, then the final-sum row. The
                // partial-sum row shows 15, the total becomes 15 + 7 = 22, and the final-sum row
                // shows 22. Cells that do not hold a double are ignored.
                foreach (var curRow in allRows.OfType<BaseEditableRow>())
                {
                    if (curRow.Has(RowType.PartialSum))
                    {
                        // Each partial-sum row shows the partial sum of its section and also adds it to
                        // the total.
                        curRow.SetCell(2, curPartialSum);
                        curSum += curPartialSum;
                        curPartialSum = 0;
                    }
                    else if (curRow.Has(RowType.FinalSum))
                    {
                        curRow.SetCell(2, curSum);
                    }
                    else if (curRow.Has(RowType.EditableRow))
                    {
                        var val = curRow.GetCell(1);
                        if (val is double) curPartialSum += (double)val;
                        val = curRow.GetCell(2);
                        if (val is double) curSum += (double)val;

                    }
                }

            }
        }
    }
}
