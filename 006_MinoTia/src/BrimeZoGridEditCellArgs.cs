/*
 * Cancelable event data for editing one cell, identified by its row view model plus the column's
 * index and name, all fixed at construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace MinoTia
{
    public class BrimeZoGridEditCellArgs : System.ComponentModel.CancelEventArgs
    {
        public BrimeZoGridEditCellArgs(BrimeZoRowViewModel row, int colIndex, string colName)
        {
            Row = row;
            ColIndex = colIndex;
            ColName = colName;
        }

        public BrimeZoRowViewModel Row{get;private set;}
        public int ColIndex{get;private set;}
        public string ColName { get; private set; }
    }
}
