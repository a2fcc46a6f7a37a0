/*
 * Event data that hands the RowSettings of a newly created row to handlers, fixed at construction.
 */
using System;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels.Events
{
 
  public class RowCreatedEventArgs : EventArgs
  {
    public RowCreatedEventArgs(RowSettings rowSettings)
    {
      RowSettings = rowSettings;
    }

    public RowSettings RowSettings { get; private set; }
  }
}
