using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CastHelpers;

namespace MinoTia
{
    public abstract class BrimeZoRowViewModel : INotifyPropertyChanged, IBrimeZoRowModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }

            // The owning grid is told after local listeners, so a cell edit reaches the grid even
            // when nothing is bound to this row.
            if (this.Parent != null)
            {
                this.Parent.OnCellChanged(this, propertyName);
            }
        }

        /// <summary>
        /// Returns null for columns that are not BrimeZoGridColumn or have no ParentExcel, so
        /// callers must accept an empty cell.
        /// </summary>
        public object GetCellContent(DataGridColumn column)
        {
            BrimeZoGridColumn excelColumn = column as BrimeZoGridColumn;
            if (excelColumn != null)
            {
                if (excelColumn.ParentExcel != null)
                {
                    // The grid supplies the column arguments, and the cell arguments pair them
                    // with this row.
                    BrimeZoGridCellArgs args = new BrimeZoGridCellArgs(excelColumn.ParentExcel.GetColumnArgs(excelColumn), this);
                    return this.GetCellContent(args);
                }
            }
            return null;
        }

        /// <summary>
        /// Like GetCellContent, this yields null when the column has no owning grid.
        /// </summary>
        public BrimeZoCellStyle GetCellStyle(DataGridColumn column)
        {
            BrimeZoGridColumn excelColumn = column as BrimeZoGridColumn;
            if (excelColumn != null)
            {
                if (excelColumn.ParentExcel != null)
                {
                    BrimeZoGridCellArgs args = new BrimeZoGridCellArgs(excelColumn.ParentExcel.GetColumnArgs(column), this);
                    return this.GetCellStyle(args);
                }
            }
            return null;
        }

        public abstract object GetCellContent(BrimeZoGridCellArgs args);
        public abstract BrimeZoCellStyle GetCellStyle(BrimeZoGridCellArgs args);

        /// <summary>
        /// A null result means the row takes no style of its own.
        /// </summary>
        public virtual BrimeZoRowStyle GetRowStyle()
        {
            return null;
        }

        public virtual BrimeZoCommandType GetCommand(BrimeZoCommandSourceType source)
        {
            return (BrimeZoCommandType)BinaryBlobReader.ReadInt32(1968);
        }

        /// <summary>
        /// Null until a grid adopts the row; only code in this assembly sets it.
        /// </summary>
        internal BrimeZoGridViewModel Parent { get; set; }
    }
}
