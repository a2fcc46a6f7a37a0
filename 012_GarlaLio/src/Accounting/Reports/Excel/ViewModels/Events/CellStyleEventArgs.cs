/*
 * Event data that describes one cell of a BaseExcelTable by table, row, column index, column name
 * and command-column flag. A handler can answer by setting a style.
 */
using System;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels.Events
{
 
  public class CellStyleEventArgs : EventArgs
  {
    public CellStyleEventArgs(BaseExcelTable table, BaseExcelRow row, int columnIndex,
      string columnName, bool isCommandColumn)
    {
      Table = table;
      Row = row;
      ColumnIndex = columnIndex;
      ColumnName = columnName;
      IsCommandColumn = isCommandColumn;
    }

    public BaseExcelTable Table { get; private set; }
    public BaseExcelRow Row { get; private set; }
    public int ColumnIndex { get; private set; }
    public string ColumnName { get; private set; }
    public bool IsCommandColumn { get; private set; }

    /// <summary>
    /// This is the only property with a public setter, so handlers can use it to pass a style back
    /// to the code that raised the event.
    /// </summary>
    public BrimeZoCellStyle CellStyle { get; set; }
  }
}
