using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia.BrimeZoGridInternal;

namespace MinoTia
{
	/// <summary>
	/// 	<para>This is part of a portable ViewModel that allows you to emulate Excel workbook functionality.
	/// The idea is that the rows can contain Models (i.e. a <b>Row</b> ViewModel) and the Excel grid ViewModel
	/// keeps them in sync with the grid it is bound to.</para>
	/// <para>You can update a model by listening to the <see cref="EditCell"/>, <see cref="AddRow"/>, and/or
	/// <see cref="DeleteRow"/> events.</para>
	/// <para>Use the <see cref="UndoAll"/> event to react when all edits are undone.</para>
	/// </summary>
	/// <remarks>
	/// <para>Function columns are supported via the ability to register ViewModel function delegates.
	/// Hook into the <see cref="Functions"/> collection to add something.</para>
	/// </remarks>
	public class BrimeZoGridViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Called once per BrimeZoGridColumn whenever the columns are refreshed. Returning None
		/// clears that column's header template, and any other value builds a command header for
		/// it.
		/// </summary>
		public delegate BrimeZoCommandType GetColumnCommandDelegate(BrimeZoGridViewModel sender, BrimeZoGrid grid, BrimeZoGridColumn column);

		private readonly ObservableCollection<BrimeZoRowViewModel> _rows;
		private readonly ObservableCollection<IBrimeZoFunction> _functions;
		private bool _needsConfirmation;
		private bool _cellWiseCommit;

		public GetColumnCommandDelegate GetColumnCommand;

		/// <summary>
		/// 	<para>Creates a new <see cref="BrimeZoGridViewModel"/>, containing the specified <paramref name="rows"/>,
		/// which are the "records" as well as the column definitions (via the Model).</para>
		/// <para>You can use the <paramref name="functions"/> to register function columns ahead of time.</para>
		/// </summary>
		public BrimeZoGridViewModel(IEnumerable<BrimeZoRowViewModel> rows, IEnumerable<IBrimeZoFunction> functions)
		{
			_rows = new ObservableCollection<BrimeZoRowViewModel>();
			_functions = new ObservableCollection<IBrimeZoFunction>();
			DeletedRows = new List<KeyValuePair<int, BrimeZoRowViewModel>>();
			_rowSumsVisible = BrimeZoGridSettings.RowSumsVisibleByDefault;

			if (rows != null)
			{
				foreach (var row in rows)
				{
					var row1 = row;
					Rows.Add(row1);
				}
			}
			if (functions != null)
			{
				foreach (var function in functions)
				{
					var function1 = function;
					Functions.Add(function1);
				}
			}
			// The handlers are attached only after the initial rows and functions have been added,
			// so filling the collections here triggers no recalculation.
			Rows.CollectionChanged += Rows_CollectionChanged;
			Functions.CollectionChanged += Functions_CollectionChanged;
			// The calculation flag is set after the collections are filled, so functions passed to
			// the constructor are first calculated when a grid is attached.
			IsFunctionCalculationEnabled = BrimeZoGridSettings.FunctionColumnsCalculatedByDefault;
		}

		/// <summary>
		/// 	<para>Creates a new <see cref="BrimeZoGridViewModel"/>, containing the specified <paramref name="rows"/>,
		/// which are the "records" as well as the column definitions (via the Model).</para>
		/// </summary>
		public BrimeZoGridViewModel(IEnumerable<BrimeZoRowViewModel> rows) : this(rows, null)
		{
		}

		/// <summary>
		/// 	<para>Creates a new empty <see cref="BrimeZoGridViewModel"/>.</para>
		/// </summary>
		public BrimeZoGridViewModel() : this(null, null)
		{
		}

		/// <summary>
		/// The standard PropertyChanged event handler.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event for the given property.
		/// </summary>
		/// <param name="propertyName"></param>
		public virtual void OnPropertyChanged(string propertyName)
		{
			var eventHandler = PropertyChanged;

			if (eventHandler != null)
			{
				var args = new PropertyChangedEventArgs(propertyName);
				eventHandler(this, args);
			}
		}

		/// <summary>
		/// 	<para>Gets the rows for the ViewModel.  These drive the <see cref="BrimeZoGrid"/> and
		/// are the actual (database) records.</para>
		/// </summary>
		public ObservableCollection<BrimeZoRowViewModel> Rows
		{
			get { return _rows; }
		}

		/// <summary>
		/// 	<para>Gets a list of "auto" calculating functions (which drive the function columns).</para>
		/// </summary>
		public ObservableCollection<IBrimeZoFunction> Functions
		{
			get { return _functions; }
		}

		/// <summary>
		/// 	<para>Tells whether or not automatic function calculation is needed;
		/// defaults to <see cref="BrimeZoGridSettings.FunctionColumnsCalculatedByDefault"/>.</para>
		/// </summary>
		public bool IsFunctionCalculationEnabled { get; set; }

		/// <summary>
		/// 	<para>Gets or sets whether or not the user has to confirm edits on the grid.</para>
		/// <para>The value is passed on to the bound grid.</para>
		/// </summary>
		public bool NeedsConfirmation
		{
			get
			{
				if (ExcelGrid == null)
				{
					return _needsConfirmation;
				}
				
				return ExcelGrid.NeedsConfirmation;
			}
			set
			{
				// The field is always stored, so the choice survives while no grid is attached and
				// is pushed to the grid in OnExcelTableChanged.
				_needsConfirmation = value;
				if (ExcelGrid != null)
				{
					// PropertyChanged is raised only when an attached grid actually changes.
					// Setting the value with no grid attached raises nothing.
					if (ExcelGrid.NeedsConfirmation != value)
					{
						ExcelGrid.NeedsConfirmation = value;
						OnPropertyChanged("NeedsConfirmation");
					}
				}
			}
		}

		/// <summary>
		/// 	<para>Gets or sets whether or not we commit on cell-wise edits or only
		/// commit when we finished editing a row.</para>
		/// <para>The value is passed on to the bound grid; the default value is false (Row-Wise).</para>
		/// </summary>
		public bool CellWiseCommit
		{
			get { return ExcelGrid == null ? _cellWiseCommit : ExcelGrid.CellWiseCommit; }
			set
			{
				// The field is cached for the same reason, and the ExcelGrid setter copies it onto
				// each newly attached grid.
				_cellWiseCommit = value;
				if (ExcelGrid != null)
				{
					ExcelGrid.CellWiseCommit = value;
				}
			}
		}

		/// <summary>
		/// 	<para>This event is issued when a grid cell is edited.</para>
		/// </summary>
		public event EventHandler<BrimeZoGridEditCellArgs> EditCell;

		/// <summary>
		/// 	<para>This event is issued when a grid row is added.</para>
		/// </summary>
		public event EventHandler<BrimeZoGridAddRowArgs> AddRow;

		/// <summary>
		/// 	<para>This event is issued when a grid row is deleted.</para>
		/// </summary>
		public event EventHandler<BrimeZoGridDeleteRowArgs> DeleteRow;

		/// <summary>
		/// 	<para>This event is issued when a grid column is inserted.</para>
		/// </summary>
		public event EventHandler<BrimeZoGridAddColumnArgs> AddColumn;

		/// <summary>
		/// 	<para>This event is issued when a grid column is deleted.</para>
		/// </summary>
		public event EventHandler<BrimeZoGridDeleteColumnArgs> DeleteColumn;

		/// <summary>
		/// 	<para>This event is issued when "undo all" is finished on a grid.</para>
		/// </summary>
		public event EventHandler<BrimeZoGridUndoAllArgs> UndoAll;

		private BrimeZoGrid _excelGrid;

		internal BrimeZoGrid ExcelGrid
		{
			get { return _excelGrid; }
			// The value must not be null, because the cached CellWiseCommit is written straight
			// onto it.
			set
			{
				_excelGrid = value;
				_excelGrid.CellWiseCommit = _cellWiseCommit;
			}
		}

		protected internal readonly List<KeyValuePair<int, BrimeZoRowViewModel>> DeletedRows;
		private List<KeyValuePair<int, BrimeZoCommandType>> _queuedCommands;
		private bool _rowSumsVisible;

		protected internal void RestoreOriginalColumns()
		{
			if (ExcelGrid != null)
			{
				// Nothing is cleared unless OriginalColumns exists, so a grid without a snapshot
				// keeps its current columns.
				if (ExcelGrid.OriginalColumns != null)
				{
					ExcelGrid.Columns.Clear();
					foreach (var originalColumn in ExcelGrid.OriginalColumns)
					{
						ExcelGrid.Columns.Add(originalColumn);
					}
				}
			}
		}

		internal void OnEditCell(BrimeZoGridEditCellArgs args)
		{
			if (args != null)
			{
				var handler = EditCell;
				if (handler != null)
				{
					handler(this, args);
				}
			}
		}

		internal void OnAddRow(BrimeZoGridAddRowArgs args)
		{
			if (args != null)
			{
				var handler = AddRow;
				if (handler != null)
				{
					handler(this, args);
				}
			}
		}

		internal void OnDeleteRow(BrimeZoGridDeleteRowArgs args)
		{
			if (args != null)
			{
				var handler = DeleteRow;
				if (handler != null)
				{
					handler(this, args);
				}
			}
		}

		internal void OnAddColumn(BrimeZoGridAddColumnArgs args)
		{
			if (args != null)
			{
				var handler = AddColumn;
				if (handler != null)
				{
					handler(this, args);
				}
			}
		}

		internal void OnDeleteColumn(BrimeZoGridDeleteColumnArgs args)
		{
			if (args != null)
			{
				var handler = DeleteColumn;
				if (handler != null)
				{
					handler(this, args);
				}
			}
		}

		internal void OnUndoAll(BrimeZoGridUndoAllArgs args)
		{
			if (args != null)
			{
				var handler = UndoAll;
				if (handler != null)
				{
					handler(this, args);
				}
			}
		}

		internal void OnCellChanged(BrimeZoRowViewModel row, string propertyName)
		{
			if (ExcelGrid != null)
			{
				// The edited property is matched to a column by BindingText. If no column matches,
				// no function is recalculated.
				var column = ExcelGrid.Columns.FirstOrDefault(c =>
				                                              {
					                                              if ((c as BrimeZoGridColumn) != null)
					                                              {
						                                              return (c as BrimeZoGridColumn).BindingText == propertyName;
					                                              }
					                                              return false;
				                                              });
				// This is -1 when the row is not among the grid's items.
				var rowIndex = ExcelGrid.Items.IndexOf(row);

				if (column != null)
				{
					var columnIndex = ExcelGrid.GetColumnDisplayIndex(column);
					ExcelGrid.CalculateFunctions(new BrimeZoCellPosition(columnIndex, rowIndex));
				}
			}
		}

		internal void OnExcelTableChanged()
		{
			// Queued commands run first, so functions and headers are computed against the columns
			// they produce. Confirmation is pushed last, after the columns are settled.
			ExecuteQueuedCommands();
			RecalculateFunctions();
			OnExcelColumsChanged();
			ExcelGrid.NeedsConfirmation = _needsConfirmation;
		}

		internal void OnExcelColumsChanged()
		{
			if (ExcelGrid != null)
			{
				if (GetColumnCommand != null)
				{
					// This counts how many columns ended up with a command header. It decides the
					// grid-wide header visibility below.
					var columnsWithCommandType = 0;
					for (var i = 0; i < ExcelGrid.Columns.Count; i++)
					{
						var column = ExcelGrid.Columns[i] as BrimeZoGridColumn;
						if (column != null)
						{
							var commandType = GetColumnCommand(this, ExcelGrid, column);
							if (commandType != BrimeZoCommandType.None)
							{
								column.CreateHeaderTemplate(commandType);
								columnsWithCommandType++;
							}
							else
							{
								column.HeaderTemplate = null;
							}
						}
					}

					// Headers are shown when any column has a command and hidden when none has
					// one. The grid is only written to when the value actually differs.
					if (columnsWithCommandType > 0)
					{
						if (ExcelGrid.HeadersVisibility != System.Windows.Controls.DataGridHeadersVisibility.All)
						{
							ExcelGrid.HeadersVisibility = System.Windows.Controls.DataGridHeadersVisibility.All;
						}
					}
					else if (ExcelGrid.HeadersVisibility != System.Windows.Controls.DataGridHeadersVisibility.None)
					{
						ExcelGrid.HeadersVisibility = System.Windows.Controls.DataGridHeadersVisibility.None;
					}
				}
			}
			// This runs even with no grid or no GetColumnCommand, so the stored row-sum choice is
			// always re-applied after a column change.
			RowSumsVisible(_rowSumsVisible);
		}

		public void ExecuteColumnCommand(int columnIndex, BrimeZoCommandType commandType)
		{
			// A negative index is silently ignored.
			if (columnIndex >= 0)
			{
				if (ExcelGrid != null)
				{
					// The index counts only bound columns, not every grid column. An index past
					// the end yields null and the command is dropped.
					var column = ExcelGrid.GetBoundColumns().ElementAtOrDefault(columnIndex);
					if (column != null)
					{
						var parm = new ColumnCommandParameter(commandType, BrimeZoCommandSourceType.Header, column);
						CommandExecutor.ExecuteColumnCommand(ExcelGrid, parm);
					}
				}
			}
		}

		public void QueueColumnCommand(int columnIndex, BrimeZoCommandType commandType)
		{
			// Commands are only queued while no grid is attached. Their indices are not checked
			// until they are executed.
			if (ExcelGrid == null)
			{
				if (_queuedCommands == null)
				{
					_queuedCommands = new List<KeyValuePair<int, BrimeZoCommandType>>();
				}
				_queuedCommands.Add(new KeyValuePair<int, BrimeZoCommandType>(columnIndex, commandType));
			}
			else
			{
				ExecuteColumnCommand(columnIndex, commandType);
			}
		}

		private void ExecuteQueuedCommands()
		{
			if (_queuedCommands != null)
			{
				if (ExcelGrid != null)
				{
					// The queue is drained front to back, so commands run in the order they were
					// queued. It is then discarded, and later calls execute immediately.
					while (_queuedCommands != null && _queuedCommands.Count > 0)
					{
						var pair = _queuedCommands[0];
						_queuedCommands.RemoveAt(0);
						ExecuteColumnCommand(pair.Key, pair.Value);
					}
					_queuedCommands = null;
				}
			}
		}

		public void AddFunction(BrimeZoFunction<BrimeZoRowViewModel>.UpdateValuesDelegate updateDelegate)
		{
			if (updateDelegate != null)
			{
				Functions.Add(new BrimeZoFunction<BrimeZoRowViewModel>(updateDelegate));
			}
		}

		internal void CalculateFunctionIfNeeded(int rowIndex, int columnIndex, string columnName)
		{
			if (ExcelGrid != null)
			{
				// When calculation is disabled, edits never trigger functions, even with a grid
				// attached.
				if (IsFunctionCalculationEnabled)
				{
					foreach (var function in Functions)
					{
						function.CalculateIfNeeded(ExcelGrid, rowIndex, columnIndex, columnName);
					}
				}
			}
		}

		private void RecalculateFunctions()
		{
			if (ExcelGrid != null)
			{
				if (IsFunctionCalculationEnabled)
				{
					foreach (var function in Functions)
					{
						function.Calculate(ExcelGrid);
					}
				}
			}
		}

		private void Functions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (ExcelGrid != null)
			{
				// Only newly added functions are calculated. Removing a function triggers no
				// recalculation.
				if (e.NewItems != null)
				{
					foreach (var item in e.NewItems)
					{
						if ((item as IBrimeZoFunction) != null)
						{
							(item as IBrimeZoFunction).Calculate(ExcelGrid);
						}
					}
				}
			}
		}
		
		private void Rows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Rows leave with their Parent cleared and arrive with it set to this view model.
			// Reset notifications carry no OldItems, so nothing is cleared for them.
			if (e.OldItems != null)
			{
				foreach (var item in e.OldItems)
				{
					if ((item as BrimeZoRowViewModel) != null)
					{
						(item as BrimeZoRowViewModel).Parent = null;
					}
				}
			}
			if (e.NewItems != null)
			{
				foreach (var item in e.NewItems)
				{
					if ((item as BrimeZoRowViewModel) != null)
					{
						(item as BrimeZoRowViewModel).Parent = this;
					}
				}
			}
			// Every change to the rows recalculates all functions, including removals and moves.
			RecalculateFunctions();
		}

		protected void EndCellEditing()
		{
			ExcelGrid.EndCellEditing();
		}

		/// <summary>
		/// Row sums are expected in a fixed position near the end of the column list. When the last
		/// column is a command column, that position shifts one further left.
		/// </summary>
		protected void RowSumsVisible(bool visible)
		{
			_rowSumsVisible = visible;
			if (ExcelGrid == null)
			{
				return;
			}
			
			var count = ExcelGrid.Columns.Count;
			if (count < 3)
			{
				return;
			}
			// With 10 columns and no command column, column 8 is checked and column 7 is toggled.
			// If the last column is a command column, column 7 is checked and column 6 is toggled.
			var lastColumnRow = 1;
			var lastColumn = ExcelGrid.Columns[count - 1] as BrimeZoGridColumn;
			if (lastColumn != null)
			{
				if (lastColumn.IsCommandColumn)
				{
					lastColumnRow = 2;
				}
			}
			// The sum column is only changed while the column after it is visible, so a hidden
			// neighbour leaves it as it is.
			if ((count - 2) - lastColumnRow >= 0 && ExcelGrid.Columns[count - 1 - lastColumnRow].Visibility == System.Windows.Visibility.Visible)
			{
				if (visible)
				{
					ExcelGrid.Columns[(count - 2) - lastColumnRow].Visibility = System.Windows.Visibility.Visible;
				}
				else
				{
					// Hidden keeps the column's layout space in WPF, unlike Collapsed, so the
					// remaining columns do not shift.
					ExcelGrid.Columns[(count - 2) - lastColumnRow].Visibility = System.Windows.Visibility.Hidden;
				}
			}
		}
	}
}
