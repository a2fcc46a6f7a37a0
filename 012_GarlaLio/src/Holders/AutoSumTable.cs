/*
 * Implements a three-column table that picks settings for loaded rows from their cell flags and
 * contents, and keeps sum and footer rows current after edits. When the base lookup finds no
 * settings for an existing row, flags and filled columns decide which default row settings apply.
 * After a relevant edit, rows are scanned in order. Column 1 values of normal rows build a section
 * sum that is written to each sum row, and the footer receives the accumulated total.
 */
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Models.Entities;
using MinoTia;
using System.Collections.Generic;
using System.Linq;

namespace Holders
{
    internal class AutoSumTable : BaseExcelTable
    {
        public AutoSumTable() : base(3)
        {
            NewRow = new RowSettings(RowType.NewLineRow, RowStyles.NewLineRowStyle);

            this.DoWhenEditsOccur(UpdateSumRows);
        }

        protected override RowSettings TryFindRowSettings(int index, List<WpExcelCell> cells, bool isNewRow)
        {
            RowSettings rowSettings = base.TryFindRowSettings(index, cells, isNewRow);
            // New rows keep whatever the base returned; only existing rows without a match get
            // inferred settings.
            if (rowSettings == null && !isNewRow)
            {
                WpCellFlags flags = WpCellFlags.None;
                foreach (WpExcelCell cell in cells)
                {
                    flags |= cell.Flags;
                }

                // The combined flags mean that a single cell marked Sum makes the whole row a sum
                // row.
                if ((flags & WpCellFlags.Sum) == WpCellFlags.Sum)
                {
                    rowSettings = DefaultRows.FirstOrDefault(settings => (settings.Flags & WpCellFlags.Sum) == WpCellFlags.Sum);
                }
                else
                {
                    if (cells.Any(cell => cell.ColumnIndex == 1 && !string.IsNullOrEmpty(cell.Value)))
                    {
                        rowSettings = DefaultRows.FirstOrDefault(settings => settings.ReadonlyStyle == RowStyles.Column2ReadonlyStyle);
                    }
                    // This is checked after column 1, so a row with both columns filled ends up
                    // with the column 1 read-only style.
                    if (cells.Any(cell => cell.ColumnIndex == 2 && !string.IsNullOrEmpty(cell.Value)))
                    {
                        rowSettings = DefaultRows.FirstOrDefault(settings => settings.ReadonlyStyle == RowStyles.Column1ReadonlyStyle);
                    }
                }
            }
            // Null if none of the default row settings match.
            return rowSettings;
        }

        protected static void UpdateSumRows(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // Runs for a null source row, or for an edit to one of two named columns of a normal
            // row.
            if (sourceRow is null || sourceRow is BaseEditableRow editedRow && editedRow.IsRowType(RowType.NormalRow) && (columnName == StringPool.ReadPackedString(470120) || columnName == StringPool.ReadPackedString(470139)))
            {
                // The sum is reset after each sum row, so each sum row shows the column 1 total of
                // the normal rows since the previous sum row. Example: column 1 values 5 and 3, then a sum row, gives 8. A later
                // column 2 value of 4 then makes the footer total 8 + 4 = 12.
                double sum = 0;
                double total = 0;
                foreach (BaseEditableRow row in allRows.OfType<BaseEditableRow>())
                {
                    if (row.IsRowType(RowType.SumRow))
                    {
                        row.SetValue(2, sum);
                        total += sum;
                        sum = 0;
                    }
                    else if (row.IsRowType(RowType.FooterRow))
                    {
                        // The footer gets the total accumulated up to its position, so rows after
                        // it are not included.
                        row.SetValue(2, total);
                    }
                    else if (row.IsRowType(RowType.NormalRow))
                    {
                        // Values that are not doubles, such as empty cells, are skipped.
                        object value = row.GetValue(1);
                        if (value is double)
                        {
                            sum += (double)value;
                        }
                        // Column 2 amounts bypass the section sum and go straight to the footer
                        // total.
                        value = row.GetValue(2);
                        if (value is double)
                        {
                            total += (double)value;
                        }
                    }
                }
            }
        }
    }
}
