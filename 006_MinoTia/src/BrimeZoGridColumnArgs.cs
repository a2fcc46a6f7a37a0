/*
 * Base event data for grid column events, holding a column's index, display index, the column
 * itself and its owning grid. The copy constructor lets derived args start from an existing
 * instance.
 */
using System;
using System.Windows.Controls;

namespace MinoTia
{
    public class BrimeZoGridColumnArgs: EventArgs
    {
        public BrimeZoGridColumnArgs(
            int colIndex,
            int colDisplayIndex, 
            DataGridColumn column, 
            BrimeZoGrid excelGrid)
        {
            this.ColIndex = colIndex;
            this.ColDisplayIndex = colDisplayIndex;
            this.Column = column;
            this.ExcelGrid = excelGrid;
        }
        /// <summary>
        /// Copies all four values field by field, so derived args such as add, delete and cell args
        /// see the same column context as the args they were built from.
        /// </summary>
        public BrimeZoGridColumnArgs(BrimeZoGridColumnArgs args):
            this(args.ColIndex, args.ColDisplayIndex, args.Column, args.ExcelGrid)
        {
        }
        public int ColIndex { get; private set; }
        /// <summary>Same as ColIndex.</summary>
        public int ColumnIndex { get { return ColIndex; } }
        public int ColDisplayIndex { get; private set; }
        public DataGridColumn Column { get; private set; }
        public BrimeZoGrid ExcelGrid { get; private set; }
        public BrimeZoGridColumn ExcelColumn { get { return Column as BrimeZoGridColumn; } }
        /// <summary>
        /// Columns that are not BrimeZoGridColumn are treated as command columns.
        /// </summary>
        public bool IsCommandColumn
        {
            // A plain DataGridColumn has no ExcelColumn and yields true, while a BrimeZoGridColumn
            // reports its own flag.
            get { return this.ExcelColumn != null ? this.ExcelColumn.IsCommandColumn : true; }
        }
    }
}
