/*
 * Extends column event data with the row of the affected cell, so handlers get the column context
 * and the row view model together.
 */
using System.Windows.Controls;

namespace MinoTia
{
    public class BrimeZoGridCellArgs : BrimeZoGridColumnArgs
    {
        public BrimeZoGridCellArgs(BrimeZoGridColumnArgs columnArgs, BrimeZoRowViewModel row)
            : base(columnArgs)
        {
            this.Row = row;
        }
        public BrimeZoRowViewModel Row { get; private set; }
        /// <summary>Same as Row.</summary>
        public BrimeZoRowViewModel Item { get { return Row; } }
    }
}
