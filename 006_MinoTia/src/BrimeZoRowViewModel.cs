/*
 * Base class for one grid row, answering for each of its cells what to show and how to style it.
 * Subclasses implement the overloads that take BrimeZoGridCellArgs. The overloads that take a
 * DataGridColumn build those args through the column's ParentExcel and then call them.
 * UpdateBeforeRendering applies the resulting cell style to the cell and to its shown or editing
 * element. Property changes are raised to this row's own listeners first and then forwarded to the
 * parent grid view model through Parent.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CastHelpers;

namespace MinoTia
{
    public abstract class BrimeZoRowViewModel : INotifyPropertyChanged, IBrimeZoRowModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Subclasses that override this should call the base, or the parent grid will not learn
        /// that a cell changed.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }

            // Parent is null while the row is not attached to a grid view model. In that case only
            // the row's own listeners hear the change.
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
                    BrimeZoGridCellArgs args = new BrimeZoGridCellArgs(excelColumn.ParentExcel.GetColumnArgs(excelColumn), this);
                    return this.GetCellContent(args);
                }
            }
            return null;
        }

        /// <summary>
        /// Works like GetCellContent: a column that is not a BrimeZoGridColumn, or one with no
        /// ParentExcel, yields null. That null means the cell has no style.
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
        /// Null means the row has no style of its own.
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
        /// Gives the cell the look of its cell style: borders and background on the cell, text
        /// layout on the shown or editing element. A cell without a style keeps the grid's look.
        /// </summary>
        public virtual void UpdateBeforeRendering(ref FrameworkElement target, DataGridCell containerCell, BrimeZoGrid sender, BrimeZoGridColumn column, bool isEditMode)
        {
            // Goes through the column overload, so a column not linked to a grid gives no style
            // and the method returns early.
            BrimeZoCellStyle style = this.GetCellStyle(column);
            if (style == null)
                return;

            if (containerCell != null)
            {
                // The border colour is always black whenever a style exists. Only the border
                // widths come from the style's flags.
                containerCell.BorderBrush = Brushes.Black;
                containerCell.BorderThickness = GetBorderThickness(style.Border);
                containerCell.Visibility = style.Visibility;
                // A null background leaves whatever background the cell already has.
                if (style.Background != null)
                    containerCell.Background = style.Background;
            }

            TextBlock textBlock = target as TextBlock;
            if (textBlock != null)
            {
                textBlock.TextAlignment = style.TextAlignment;
                textBlock.TextWrapping = style.TextWrapping;
                textBlock.FontWeight = style.FontWeight;
                textBlock.FontStyle = style.FontStyle;
                // The style's padding is applied as the element's margin, so it spaces the text
                // inside the cell.
                if (style.Padding.HasValue)
                    textBlock.Margin = style.Padding.Value;
            }

            TextBox textBox = target as TextBox;
            if (textBox != null)
            {
                textBox.TextAlignment = style.TextAlignment;
                textBox.TextWrapping = style.TextWrapping;
                textBox.FontWeight = style.FontWeight;
                textBox.FontStyle = style.FontStyle;
                // The editing box becomes read-only when the style says the cell is not editable,
                // even in edit mode.
                textBox.IsReadOnly = !style.IsEditable;
                if (style.Padding.HasValue)
                    textBox.Margin = style.Padding.Value;
            }
        }

        /// <summary>
        /// One unit per edge flag; the second bit of an edge (as in BottomDouble) doubles it.
        /// </summary>
        internal static Thickness GetBorderThickness(BrimeZoCellBorderType border)
        {
            return new Thickness(
                EdgeWidth(border, BrimeZoCellBorderType.Left),
                EdgeWidth(border, BrimeZoCellBorderType.Top),
                EdgeWidth(border, BrimeZoCellBorderType.Right),
                EdgeWidth(border, BrimeZoCellBorderType.Bottom));
        }

        private static double EdgeWidth(BrimeZoCellBorderType border, BrimeZoCellBorderType edge)
        {
            // Each edge enum value is taken to be a single bit, with its double-width flag in the
            // next bit up.
            int edgeBit = (int)edge;
            // If only the double-width bit is set and the edge bit is clear, this returns 0. The
            // edge is then not drawn at all.
            if (((int)border & edgeBit) == 0)
                return 0;
            return ((int)border & (edgeBit << 1)) != 0 ? 2 : 1;
        }

        /// <summary>
        /// The grid view model that owns this row. OnPropertyChanged uses it to report cell
        /// changes.
        /// </summary>
        internal BrimeZoGridViewModel Parent { get; set; }
    }
}
