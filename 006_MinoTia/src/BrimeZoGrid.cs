using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using MinoTia.BrimeZoGridInternal;

namespace MinoTia
{
    /// <summary>
    /// The spreadsheet-like grid that shows a BrimeZoGridViewModel: its rows are the view model's
    /// rows, cells take their style and content from the row view models, merged cells span
    /// columns, and row and column commands run through the view model's events.
    /// </summary>
    public class BrimeZoGrid : DataGrid, IConfirmable
    {
        public static readonly DependencyProperty ExcelViewModelProperty =
            DependencyProperty.Register("ExcelViewModel", typeof(BrimeZoGridViewModel), typeof(BrimeZoGrid),
                new FrameworkPropertyMetadata(null, OnExcelViewModelChanged));

        public static readonly DependencyProperty NeedsConfirmationProperty =
            DependencyProperty.Register("NeedsConfirmation", typeof(bool), typeof(BrimeZoGrid), new FrameworkPropertyMetadata(false));

        public BrimeZoGrid()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            CanUserSortColumns = false;
            CanUserReorderColumns = false;

            // Rows lay their cells out in the panel that widens merged cells.
            var cellsPresenterStyle = new Style(typeof(DataGridCellsPresenter));
            cellsPresenterStyle.Setters.Add(new Setter(ItemsControl.ItemsPanelProperty,
                new ItemsPanelTemplate(new FrameworkElementFactory(typeof(DataGridSpannedCellsPanel)))));
            Resources.Add(typeof(DataGridCellsPresenter), cellsPresenterStyle);

            LoadingRow += OnLoadingRow;
            BeginningEdit += OnBeginningEdit;
            CellEditEnding += OnCellEditEnding;
            ContextMenuOpening += OnContextMenuOpening;
            // A menu must be present for the opening event to come; it is filled there.
            ContextMenu = new ContextMenu();
        }

        /// <summary>The view model whose rows this grid shows.</summary>
        public BrimeZoGridViewModel ExcelViewModel
        {
            get { return (BrimeZoGridViewModel)GetValue(ExcelViewModelProperty); }
            set { SetValue(ExcelViewModelProperty, value); }
        }

        /// <summary>Same as ExcelViewModel.</summary>
        public BrimeZoGridViewModel ViewModel { get { return ExcelViewModel; } }

        /// <summary>Same as ExcelViewModel.</summary>
        public BrimeZoGridViewModel GridViewModel { get { return ExcelViewModel; } }

        /// <summary>Whether each cell edit must be confirmed by the user.</summary>
        public bool NeedsConfirmation
        {
            get { return (bool)GetValue(NeedsConfirmationProperty); }
            set { SetValue(NeedsConfirmationProperty, value); }
        }

        /// <summary>Whether an edited cell commits its whole row at once.</summary>
        public bool CellWiseCommit { get; set; }

        /// <summary>Image of the add buttons; without one they show text.</summary>
        public ImageSource AddButtonImage { get; set; }

        /// <summary>Image of the delete buttons; without one they show text.</summary>
        public ImageSource DeleteButtonImage { get; set; }

        /// <summary>The columns as they were before the first column command.</summary>
        public List<DataGridColumn> OriginalColumns { get; set; }

        private static void OnExcelViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (BrimeZoGrid)d;
            var viewModel = e.NewValue as BrimeZoGridViewModel;
            grid.ItemsSource = viewModel != null ? viewModel.Rows : null;
            if (viewModel != null)
            {
                viewModel.ExcelGrid = grid;
                viewModel.OnExcelTableChanged();
            }
        }

        /// <summary>Columns bound to a row property, in grid order.</summary>
        public IEnumerable<BrimeZoGridColumn> GetBoundColumns()
        {
            return Columns.OfType<BrimeZoGridColumn>().Where(c => !c.IsCommandColumn && c.Binding != null);
        }

        public BrimeZoGridColumnArgs GetColumnArgs(DataGridColumn column)
        {
            return new BrimeZoGridColumnArgs(Columns.IndexOf(column), GetColumnDisplayIndex(column), column, this);
        }

        public int GetColumnDisplayIndex(DataGridColumn column)
        {
            return column.DisplayIndex;
        }

        /// <summary>The rows of the given type, in the order shown.</summary>
        public IEnumerable<T> GetRowsViewModels<T>() where T : BrimeZoRowViewModel
        {
            return Items.OfType<T>().ToList();
        }

        public int IndexOfRow(BrimeZoRowViewModel row)
        {
            return ExcelViewModel.Rows.IndexOf(row);
        }

        /// <summary>Inserts the row at the index; an index outside the rows appends it.</summary>
        public void InsertRow(int index, BrimeZoRowViewModel row)
        {
            var rows = ExcelViewModel.Rows;
            if (index < 0 || index > rows.Count)
                rows.Add(row);
            else
                rows.Insert(index, row);
        }

        public void RemoveRow(BrimeZoRowViewModel row)
        {
            ExcelViewModel.Rows.Remove(row);
        }

        /// <summary>Runs the view model's functions for a changed cell.</summary>
        public void CalculateFunctions(BrimeZoCellPosition position)
        {
            if (ExcelViewModel == null)
                return;

            var column = Columns.FirstOrDefault(c => c.DisplayIndex == position.ColIndex) as BrimeZoGridColumn;
            ExcelViewModel.CalculateFunctionIfNeeded(position.RowIndex, position.ColIndex, column != null ? column.BindingText : string.Empty);
        }

        public void EndCellEditing()
        {
            CommitEdit(DataGridEditingUnit.Cell, true);
        }

        /// <summary>Makes every row read its merged cells again.</summary>
        public void InvalidateColSpanInfo()
        {
            foreach (var panel in UIHelper.FindChildren<DataGridSpannedCellsPanel>(this))
            {
                panel.InvalidateColSpans();
                panel.InvalidateArrange();
            }
        }

        /// <summary>Sets the confirmation flag on this grid and the grids beside it.</summary>
        public void SetNeedsConfirmationSameParent(bool needsConfirmation)
        {
            var parent = UIHelper.GetParentObject(this);
            var grids = parent != null ? UIHelper.FindLogicalChildren<BrimeZoGrid>(parent).ToList() : new List<BrimeZoGrid>();
            if (!grids.Contains(this))
                grids.Add(this);
            foreach (var grid in grids)
                grid.NeedsConfirmation = needsConfirmation;
        }

        private void OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            var row = e.Row.Item as BrimeZoRowViewModel;
            var style = row != null ? row.GetRowStyle() : null;
            if (style == null)
                return;

            if (style.RowStyle != null)
                e.Row.Style = style.RowStyle;
            if (style.RowHeight.HasValue)
                e.Row.Height = style.RowHeight.Value;
            if (style.BorderThickness.HasValue)
                e.Row.BorderThickness = style.BorderThickness.Value;
            if (style.BorderBrush != null)
                e.Row.BorderBrush = style.BorderBrush;
        }

        private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var row = e.Row.Item as BrimeZoRowViewModel;
            var style = row != null ? row.GetCellStyle(e.Column) : null;
            if (style != null && !style.IsEditable)
                e.Cancel = true;
        }

        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction != DataGridEditAction.Commit || ExcelViewModel == null)
                return;

            var row = e.Row.Item as BrimeZoRowViewModel;
            var column = e.Column as BrimeZoGridColumn;
            var args = new BrimeZoGridEditCellArgs(row, Columns.IndexOf(e.Column), column != null ? column.BindingText : null);
            ExcelViewModel.OnEditCell(args);

            if (!args.Cancel && NeedsConfirmation)
            {
                args.Cancel = SynMessageBox.Show("Soll die Änderung übernommen werden?", "Änderung bestätigen",
                    SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question) != SynMessageBoxResult.Yes;
            }

            if (args.Cancel)
            {
                e.Cancel = true;
                CancelEdit(DataGridEditingUnit.Cell);
            }
            else if (CellWiseCommit)
            {
                // The row is committed once the cell's own commit has finished.
                Dispatcher.BeginInvoke(new System.Action(() => CommitEdit(DataGridEditingUnit.Row, true)));
            }
        }

        /// <summary>
        /// Offers the row commands the row under the mouse allows, plus the ones that need no row.
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var dataGridRow = UIHelper.TryFindParent<DataGridRow>(e.OriginalSource as DependencyObject);
            var row = dataGridRow != null ? dataGridRow.Item as BrimeZoRowViewModel : null;
            var allowed = row != null ? row.GetCommand(BrimeZoCommandSourceType.ContextMenu) : BrimeZoCommandType.ColumnCommand;

            var menu = new ContextMenu();
            var commands = new[]
            {
                BrimeZoCommandType.AddRow, BrimeZoCommandType.RemoveRow, BrimeZoCommandType.UndoRemoveRow,
                BrimeZoCommandType.UndoAll, BrimeZoCommandType.Table, BrimeZoCommandType.SameParent, BrimeZoCommandType.Refresh
            };
            foreach (var command in commands.Where(c => (allowed & c) == c))
            {
                var parameter = new CommandParameter(command, BrimeZoCommandSourceType.ContextMenu, row);
                var item = new MenuItem { Header = CommandContentGenerator.GenerateTextContent(this, command, BrimeZoCommandSourceType.ContextMenu) };
                item.Click += (s, a) => CommandExecutor.ExecuteCommand(this, parameter);
                menu.Items.Add(item);
            }

            if (menu.Items.Count == 0)
            {
                e.Handled = true;
                return;
            }
            ContextMenu = menu;
        }
    }
}
