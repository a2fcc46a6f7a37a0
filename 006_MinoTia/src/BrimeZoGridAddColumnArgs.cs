/*
 * Carries a request to add columns to a BrimeZoGrid. It copies the clicked column's context,
 * records which command source asked and where the new columns go, and gives handlers a list to
 * fill with columns plus a Cancel flag.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace MinoTia
{
    public class BrimeZoGridAddColumnArgs : BrimeZoGridColumnArgs
    {
        List<DataGridColumn> _newColumns = new List<DataGridColumn>();
        public BrimeZoGridAddColumnArgs(BrimeZoGridColumnArgs colArgs, BrimeZoCommandSourceType commandSourceType)
            : base(colArgs)
        {
            // The insertion index starts at the source column's display index, and handlers may
            // move it.
            this.NewColumnIndex = colArgs.ColDisplayIndex;
            this.SourceType = commandSourceType;
        }

        public BrimeZoCommandSourceType SourceType { get; private set; }

        public IEnumerable<DataGridColumn> AllColumns
        {
            get
            {
                return this.ExcelGrid.Columns;
            }
        }
        public List<DataGridColumn> NewColumns
        {
            get
            {
                return _newColumns;
            }
        }

        public int NewColumnIndex { get; set; }
        public bool Cancel { get; set; }
    }
}
