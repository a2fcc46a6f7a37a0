/*
 * An editable five-column table built on BaseExcelTable. It separates the header row from the data
 * when the table is filled, styles that header, and reacts to grid events for adding and deleting
 * rows and columns. Adding rows is refused when the count is zero, adding a column after the last
 * one is refused, and deleting the first column is refused. The add-row, delete-row and
 * delete-column handlers set IsHtmlChanged when the first row or the columns change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class Editable5ColumnsSimpleTable : BaseExcelTable
    {
        private const int ColumnsNumber = 5;

        /// <summary>
        /// Column 0 gets editable left-aligned text and every other column gets editable centred
        /// text. All cells get full borders.
        /// </summary>
        private BrimeZoCellStyle GetCellStyle(BrimeZoGridCellArgs cell)
        {
            if (cell.ColumnIndex == 0)
            {
                return BrimeZoCellStyles.GetStyle(BrimeZoCellStyles.EditableLeftText,
                    BrimeZoCellBorderType.All);
            }

            return BrimeZoCellStyles.GetStyle(BrimeZoCellStyles.EditableCenterText,
                BrimeZoCellBorderType.All);
        }

        protected void Function_Sum5(BrimeZoGrid excelGrid, IEnumerable<BrimeZoRowViewModel> allRows,
            BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
        {
            // The as-cast gives null for rows that are not BaseEditableRow, so a non-null row of
            // another type never passes the check below.
            var editableRow = sourceRow as BaseEditableRow;
            // Recalculation runs when there is no source row, or when the source is a total row
            // that contains the named column.
            if (sourceRow == null || (editableRow != null &&
                                      editableRow.IsRowType(RowType.Total) &&
                                      editableRow.ContainsColumn(columnName)))
            {
                if (IsMarkedAsTHeadColumn())
                {
                    // For a header-marked table, rows after the first are processed over columns 1
                    // to ColumnCount-1. With five columns that range is 1 to 4.
                    var headerBeg = 1;
                    var headerRest = Settings.ColumnCount - 1;
                    SetH1Values(allRows.Skip(1), headerBeg, headerRest, headerRest, headerBeg, headerRest);
                }
                else if (columnIndex > 0)
                {
                    FillParentColumns(allRows, columnIndex);
                }
                else
                {
                    // A change in column 0 refreshes every value column, from 1 up to
                    // ColumnCount-1.
                    for (int colIdx = 1; colIdx < Settings.ColumnCount; colIdx++)
                    {
                        FillParentColumns(allRows, colIdx);
                    }
                }
            }
        }

        protected override void FillTable(List<List<WpExcelCell>> tableRows, List<List<WpExcelCell>> headerRows)
        {
            base.FillTable(tableRows, headerRows);
            // If the base fill produced no header rows, the cells with the lowest RowIndex become
            // the header, but only when that index is 0.
            if (!headerRows.Any() && tableRows.Any())
            {
                var minCellsNum = tableRows.SelectMany(cell => cell).Min(cell => cell.RowIndex);

                if (minCellsNum == 0)
                {
                    var headerRow = tableRows.SelectMany(cell => cell).Where(cell => cell.RowIndex == minCellsNum)
                        .ToList();
                    tableRows.RemoveAt(0);
                    headerRows.Add(headerRow);
                }
            }
            else if (!headerRows.Any() && !tableRows.Any())
            {
                // If there are no header or table rows at all, the first existing header row is
                // reused so the table keeps a header.
                headerRows.Add(HeaderRows.First());
            }
        }

        protected override void PopulateEditableRows(List<List<WpExcelCell>> table)
        {
            base.PopulateEditableRows(table);

            // The style is applied only when row 0 is an EditableHeaderRow. Otherwise the
            // null-conditional call does nothing.
            var headerRow = Rows.ElementAtOrDefault(0) as EditableHeaderRow;
            headerRow?.SetStyle(new RowStyle(GetCellStyle));
        }

        protected override void BaseExcelTable_AddRow(object sender, BrimeZoGridAddRowArgs e)
        {
            // An add request with a count of zero is used to pad the first row instead of
            // inserting rows.
            if (e.Count == 0)
            {
                IsHtmlChanged = true;
                // The code prefers an EditableHeaderRow and falls back to any BaseEditableRow at
                // index 0.
                BaseEditableRow firstRow = Rows.ElementAtOrDefault(0) as EditableHeaderRow;
                if (firstRow == null)
                {
                    firstRow = Rows.ElementAtOrDefault(0) as BaseEditableRow;
                }

                if (firstRow != null)
                {
                    // Finds the largest count of non-breaking spaces in any first-row cell.
                    var longestContentLen = 0;
                    for (var i = 0; i < Settings.ColumnCount; i++)
                    {
                        var text = firstRow[i] as string;
                        if (text != null)
                        {
                            longestContentLen = Math.Max(
                                text.Count(t => t == '\u00A0'),
                                longestContentLen);
                        }
                    }

                    for (var i = 0; i < Settings.ColumnCount; i++)
                    {
                        var obj = firstRow[i];
                        var value = obj as string ?? string.Empty;
                        var nbCount = value.Count(t => t == '\u00A0');
                        // The loop runs longest-nbCount+1 times. For example, with longest 2 and a
                        // cell holding 0, three are appended, so every cell ends with longest+1
                        // non-breaking spaces.
                        for (var j = longestContentLen - nbCount; j >= 0; j--)
                        {
                            value += "\u00A0";
                        }

                        firstRow[i] = value;
                    }
                }

                e.Handled = true;
                return;
            }

            base.BaseExcelTable_AddRow(sender, e);
        }

        protected override void BaseExcelTable_DeleteRow(object sender, BrimeZoGridDeleteRowArgs e)
        {
            if (e.EditableRows.Contains(Rows.ElementAtOrDefault(0)))
            {
                IsHtmlChanged = true;
            }

            base.BaseExcelTable_DeleteRow(sender, e);
        }

        protected override void BaseExcelTable_AddColumn(object sender, BrimeZoGridAddColumnArgs e)
        {
            // Inserting after the last column is refused. Inserting before it falls through to the
            // base handler.
            if (e.Position != BrimeZoGridInsertPosition.Before && e.ColumnIndex == e.Columns.Count() - 1)
            {
                e.Handled = true;
                var result = SynMessageBox.Show("Ajouter une colonne est impossible", "Valeur incorrecte",
                    SynMessageBox.MessageBoxButtons.OK, SynMessageBoxIcons.Warning);
            }
            else
            {
                base.BaseExcelTable_AddColumn(sender, e);
            }
        }

        protected override void BaseExcelTable_DeleteColumn(object sender, BrimeZoGridDeleteColumnArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.Handled = true;
                var result = SynMessageBox.Show("Supprimer une colonne est impossible", "Valeur incorrecte",
                    SynMessageBox.MessageBoxButtons.OK, SynMessageBoxIcons.Warning);
            }
            else
            {
                base.BaseExcelTable_DeleteColumn(sender, e);
            }

            // Set even when the deletion was refused.
            IsHtmlChanged = true;
        }
    }
}
