/*
 * Cancelable event data naming the row view model about to be deleted, so a handler can cancel the
 * deletion.
 */
using System.Windows;
using System.Windows.Controls;

namespace MinoTia
{
    public class BrimeZoGridDeleteRowArgs : System.ComponentModel.CancelEventArgs
    {
        public BrimeZoGridDeleteRowArgs(BrimeZoRowViewModel row)
        {
            RowToBeDeleted = row;
        }

        public BrimeZoRowViewModel RowToBeDeleted{get;set;}
    }
}
