/*
 * Runs grid commands against a BrimeZoGrid and its view model. Row and column commands first raise
 * a view-model event whose argument object the handler may cancel or fill in, then apply the
 * result to the grid. Deleted rows are kept with their former index in DeletedRows, which
 * UndoRemoveRow uses as a stack. Any add row, undo all or column change that is not cancelled
 * clears that history. Column commands also take one snapshot of the columns before their first
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MinoTia.BrimeZoGridInternal
{
    internal class CommandExecutor
    {
        public static void ExecuteCommand(BrimeZoGrid parentExcel, CommandParameter command)
        {
            if (parentExcel?.ExcelViewModel == null)
                return;

            // Continues only when a row is given or the type carries the ColumnCommand flag bit; a
            // null parameter returns here, because both checks are true.
            if (command?.Row == null && (command == null || (command.CommandType & BrimeZoCommandType.ColumnCommand) <= 0))
                return;

            ExecuteCommand(parentExcel, command.CommandType, command.Row);
        }

        public static void ExecuteCommand(BrimeZoGrid parentExcel, BrimeZoCommandType commandType, BrimeZoRowViewModel senderRow)
        {
            if (parentExcel?.ExcelViewModel == null)
                return;

            var excelVm = parentExcel.ExcelViewModel;

            if (commandType == BrimeZoCommandType.RemoveRow)
            {
                // The handler may cancel, or name another row in RowToBeDeleted; otherwise the row
                // that raised the command is deleted.
                BrimeZoGridDeleteRowArgs e = new BrimeZoGridDeleteRowArgs(senderRow);
                excelVm.OnDeleteRow(e);

                if (e.Cancel)
                    return;

                var rowToDelete = e.RowToBeDeleted ?? senderRow;
                if (rowToDelete == null)
                    return;

                //Store removed row to ability of restoring it or all.
                var id = parentExcel.IndexOfRow(rowToDelete);
                // The index is looked up before removal, so the stored key is the row's position
                // while it was still in the grid.
                parentExcel.RemoveRow(rowToDelete);

                excelVm.DeletedRows.Add(new KeyValuePair<int, BrimeZoRowViewModel>(id, rowToDelete));
            }
            else if (commandType == BrimeZoCommandType.AddRow)
            {
                // The handler gets the sender row's index and supplies NewRow and NewRowIndex; a
                // null NewRow is treated like a cancel.
                BrimeZoGridAddRowArgs e = new BrimeZoGridAddRowArgs(parentExcel.IndexOfRow(senderRow));
                excelVm.OnAddRow(e);

                if (e.Cancel || e.NewRow == null)
                    return;

                parentExcel.InsertRow(e.NewRowIndex, e.NewRow);

                // Stored deletion indices describe the layout before this insert, so the history
                // is dropped.
                ClearHistoryAndCache(excelVm);
            }
            else if (commandType == BrimeZoCommandType.UndoRemoveRow)
            {
                if (excelVm.DeletedRows.Count <= 0)
                    return;

                // Undo is last in, first out. For example, rows deleted at index 2 and then 5 come
                // back at 5 first, then at 2.
                var last = excelVm.DeletedRows.Last();

                parentExcel.InsertRow(last.Key, last.Value);
                excelVm.DeletedRows.Remove(last);
            }
            else if (commandType == BrimeZoCommandType.UndoAll)
            {
                // Nothing is restored here. The current rows go to the handler, and unless it
                // cancels, the table-changed notification is raised.
                BrimeZoGridUndoAllArgs e = new BrimeZoGridUndoAllArgs(excelVm.Rows);
                excelVm.OnUndoAll(e);

                if (e.Cancel)
                    return;

                excelVm.OnExcelTableChanged();

                ClearHistoryAndCache(excelVm);
            }
            else if (commandType == BrimeZoCommandType.Table)
            {
                parentExcel.NeedsConfirmation = true;
            }
            else if (commandType == BrimeZoCommandType.SameParent)
            {
                parentExcel.SetNeedsConfirmationSameParent(true);
            }
            else if (commandType == BrimeZoCommandType.Refresh)
            {
                excelVm.OnExcelTableChanged();
            }
        }

        public static void ExecuteColumnCommand(BrimeZoGrid parentExcel, ColumnCommandParameter command)
        {
            if (parentExcel?.ExcelViewModel == null)
                return;

            //Storing original columns settings for styling elements in template
            if (parentExcel.OriginalColumns == null)
                parentExcel.OriginalColumns = parentExcel.Columns.ToList();

            var excelVm = parentExcel.ExcelViewModel;
            var ct = command.CommandType;

            if (ct == BrimeZoCommandType.AddColumn)
            {
                BrimeZoGridAddColumnArgs e = new BrimeZoGridAddColumnArgs(parentExcel.GetColumnArgs(command.Column), command.SourceType);
                excelVm.OnAddColumn(e);

                if (!e.Cancel)
                {
                    // New columns are inserted one after another from NewColumnIndex, keeping
                    // their list order. For example, index 2 with three columns fills positions 2,
                    // 3 and 4.
                    for (int i = 0; i < e.NewColumns.Count; i++)
                    {
                        var column = e.NewColumns[i];
                        parentExcel.Columns.Insert(e.NewColumnIndex + i, column);
                    }

                    excelVm.OnExcelTableChanged();

                    ClearHistoryAndCache(excelVm);
                }
            }
            else if (ct == BrimeZoCommandType.RemoveColumn)
            {
                BrimeZoGridDeleteColumnArgs e = new BrimeZoGridDeleteColumnArgs(parentExcel.GetColumnArgs(command.Column), command.SourceType);
                excelVm.OnDeleteColumn(e);

                if (!e.Cancel)
                {
                    // The handler decides which columns go; each one listed is removed from
                    // Columns.
                    foreach (var toDelete in e.ColumnsToBeDeleted)
                        parentExcel.Columns.Remove(toDelete);

                    excelVm.OnExcelTableChanged();

                    ClearHistoryAndCache(excelVm);
                }
            }
        }

        /// <summary>
        /// Clears the history and cache
        /// </summary>
        private static void ClearHistoryAndCache(BrimeZoGridViewModel excelVm)
        {
            excelVm.ExcelGrid.InvalidateColSpanInfo();

            //Schutz vor Wiedereinfügung der Zeilen, wenn jetzt neue Zeilen geteilt worden sind.
            excelVm.DeletedRows.Clear();
        }
    }
}
