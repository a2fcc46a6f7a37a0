/*
 * Carries a request to delete columns from a BrimeZoGrid. It holds the list of columns to remove,
 * the command source and a Cancel flag for handlers.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace MinoTia
{
    public class BrimeZoGridDeleteColumnArgs : BrimeZoGridColumnArgs
    {
        List<DataGridColumn> _toDeleteColumns = new List<DataGridColumn>();
        public BrimeZoGridDeleteColumnArgs(BrimeZoGridColumnArgs colArgs, BrimeZoCommandSourceType sourceType): base(colArgs)
        {
            // The list starts with the column the command came from, and handlers can add or
            // remove entries.
            ColumnsToBeDeleted.Add(colArgs.Column);
            this.SourceType = sourceType;
        }
        public BrimeZoCommandSourceType SourceType{get; private set;}
        public IEnumerable<DataGridColumn> AllColumns
        {
            get
            {
                return this.ExcelGrid.Columns;
            }
        }
        public List<DataGridColumn> ColumnsToBeDeleted
        {
            get
            {
                return _toDeleteColumns;
            }
        }

        public bool Cancel { get; set; }
    }
}
