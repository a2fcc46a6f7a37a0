/*
 * Event data for an undo-all request that passes handlers the grid's current rows, with the Cancel
 * flag inherited from CancelEventArgs.
 */
using System.Windows.Controls;
using System.Windows;
using System.Collections.ObjectModel;

namespace MinoTia
{
    public class BrimeZoGridUndoAllArgs : System.ComponentModel.CancelEventArgs
    {
        public BrimeZoGridUndoAllArgs(ObservableCollection<BrimeZoRowViewModel> currentRows)
        {
            this.CurrentRows = currentRows;
        }

        public ObservableCollection<BrimeZoRowViewModel> CurrentRows { get; set; }
    }
}
