/*
 * Event data holding a cell's column index and its new value, both fixed once the object is
 * constructed.
 */
using System;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels.Events
{
  
  public class CellChangedEventArgs : EventArgs
  {
    public CellChangedEventArgs(int colIndex, object value)
    {
      ColIndex = colIndex;
      Value = value;
    }

    public int ColIndex { get; private set; }
    public object Value { get; private set; }

  }
}
