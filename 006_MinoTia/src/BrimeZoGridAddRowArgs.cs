/*
 * Cancelable event data for adding a row at a given index; a handler may also set NewRow to the
 * row view model to insert.
 */
using System.Windows;
using System.Windows.Controls;

namespace MinoTia
{
    public class BrimeZoGridAddRowArgs : System.ComponentModel.CancelEventArgs
    {
        public BrimeZoGridAddRowArgs(int newRowIndex)
        {
            NewRowIndex = newRowIndex;
        }

        public BrimeZoRowViewModel NewRow
        {
            get;
            set;
        }

        public int NewRowIndex
        {
            get;
            set;
        }
    }
}
