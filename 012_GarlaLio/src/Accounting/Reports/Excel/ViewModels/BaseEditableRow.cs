/*
 * Represents one report table row whose values come from two sources: a list of WpExcelCell
 * entities found by their ColumnIndex, and a positional object array used for any column that no
 * entity covers. Every read and write goes through GetCell and SetCell, which look for an entity
 * first and fall back to the array. These calls come from the Col0Value–Col30Value properties, the
 * grid hook GetCellContent and the name-based overloads. SetCell grows the array to
 * TableSettings.MaxColumnCount on demand, and each stored value raises PropertyChanged under the
 * name built by GetColumnName. When the row is built from entities, OnIsEditableChanged syncs
 * flags between the row type and the entity at column 2. InsertNewColumn and DeleteColumn shift
 * values across columns by chaining GetCell and SetCell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels {
	public class BaseEditableRow : BaseExcelRow {

		#region Fields

		// ReSharper disable once InconsistentNaming
		protected List<GarlaLio.Models.Entities.WpExcelCell> _rowCells;
		/// <summary>
		/// Positional values indexed by column, read only for columns with no entity; may be null
		/// until SetCell or ResizeStaticData creates it.
		/// </summary>
		object[] _rowStaticCells;
		bool _isTeur;

		#endregion


		#region Constructors


		/// <summary>
		///		Initializes a new instance of the <see cref="BaseEditableRow"/> class.
		/// </summary>
		/// <param name="rowType"></param>
		/// <param name="rowCells"></param>
		/// <exception cref="ArgumentException">rowType is invalid, or the rowCells is either null or does not contain any elements</exception>
		public BaseEditableRow(RowType rowType, List<GarlaLio.Models.Entities.WpExcelCell> rowCells)
			: this(rowType, rowCells, TableSettings.MaxColumnCount) {

		}


		/// <summary>
		///		Initializes a new instance of the <see cref="BaseEditableRow"/> class.
		/// </summary>
		/// <param name="rowType"></param>
		/// <param name="rowCells"></param>
		/// <param name="maxColumns"></param>
		/// <exception cref="ArgumentException">rowType is invalid, or the rowCells is either null or does not contain any elements</exception>
		public BaseEditableRow(RowType rowType, List<GarlaLio.Models.Entities.WpExcelCell> rowCells, int maxColumns)
			: base(rowType) {
			//Ensure the list is not null or empty
			// ReSharper disable once PossibleNullReferenceException
			if(rowCells == null || rowCells.Count == 0) throw new ArgumentException(Properties.Resources.Argument_Collection_Cannot_Be_Empty);

			// The list is kept by reference, so entities added by InsertNewColumn and content
			// written by SetCell are seen by whoever supplied it.
			_rowCells = rowCells;

			// The array is allocated only when the entity count differs from maxColumns, e.g. 3
			// entities with maxColumns 10 gives 10 slots; otherwise it stays null until a write
			// needs it.
			if(maxColumns > 0 && maxColumns != rowCells.Count)
				_rowStaticCells = new object[maxColumns];

			// Must run after _rowCells is assigned, because it reads the entity at column 2.
			OnIsEditableChanged();
		}


		/// <summary>
		///		Initializes a new instance of the <see cref="BaseEditableRow"/> class.
		/// </summary>
		/// <param name="rowType"></param>
		/// <param name="rowStaticCells"></param>
		/// <exception cref="ArgumentException">rowType is invalid, or the rowStaticCells is either null or does not contain any elements</exception>
		public BaseEditableRow(RowType rowType, object[] rowStaticCells)
			: base(rowType) {
			//Ensure the list is not null or empty
			if(rowStaticCells == null || rowStaticCells.Length == 0) throw new ArgumentException(Properties.Resources.Argument_Collection_Cannot_Be_Empty);

			// Array-only row: every column is read from and written to the array, IsColumnEditable
			// returns false, and no flag sync runs.
			_rowCells = null;
			_rowStaticCells = rowStaticCells;
		}


		/// <summary>
		///		Copy constructor
		/// </summary>
		/// <param name="other"></param>
		/// <exception cref="ArgumentNullException"></exception>
		protected BaseEditableRow(BaseEditableRow other)
			: base(other.rowType) {
			if(other == null) throw new ArgumentNullException(Properties.Resources.Argument_Cannot_Be_Null);

			ID = other.ID;
			FinancialYearID = other.FinancialYearID;
			ReportID = other.ReportID;

			if(other.RowCells != null) {
				// ToList makes a new list holding the same WpExcelCell objects, so content edits
				// in the copy reach the source row's cells, and the flag sync below writes into
				// those shared cells.
				_rowCells = other.RowCells.ToList();
				OnIsEditableChanged();
			}
			if(other.RowStaticCells != null) {
				// Clone is shallow: the array is new but the stored objects are shared with the
				// source row.
				_rowStaticCells = (object[])other.RowStaticCells.Clone();
			}
		}


		#endregion


		/// <summary>
		/// Static, so this cache pair is shared by every row instance.
		/// </summary>
		private static string _lastColumnName = string.Empty;

		/// <summary>Style a new row's settings start with (RowSettings); none: the row's own GetCellStyle decides.</summary>
		public static RowStyle DefaultStyle;
		private static int _lastColumnIndex = -1;


		#region Properties


		/// <summary>
		///		Gets the collection of <see cref="GarlaLio.Models.Entities.WpExcelCell"/> for this row
		/// </summary>
		// ReSharper disable once ConvertToAutoProperty
		public List<GarlaLio.Models.Entities.WpExcelCell> RowCells {
			get { return _rowCells; }
		}


		/// <summary>
		///		Gets the collection of column cells
		/// </summary>
		public object[] RowStaticCells {
			get { return _rowStaticCells; }
		}


		/// <summary>
		///		Gets/sets whether the TEUR button is currently toggled for this row
		/// </summary>
		public bool IsTeur {
			get { return _isTeur; }
			// PropertyChanged is raised only when the value actually changes.
			set {
				if(_isTeur != value) {
					_isTeur = value;
					OnPropertyChanged("IsTeur");
				}
			}
		}


		#endregion


		#region Public methods


		/// <summary>
		///		Indicates whether a column can be edited (true) or is a static column (false)
		/// </summary>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public bool IsColumnEditable(string columnName) {
			// Only the entity list counts: columns served from the array are reported as not
			// editable, and the entity's CellEditable is not consulted.
			var result = false;
			if(_rowCells != null) {
				var columnIndex = GetColumnIndex(columnName);
				result = _rowCells.Any(c => c.ColumnIndex == columnIndex);
			}
			return result;
		}


		/// <summary>
		/// Parses names of the named-property pattern by cutting 3 leading and 5 trailing
		/// characters, e.g. "Col12Value" → "12Value" → "12" → 12. Null returns -1. A non-numeric
		/// middle makes TryParse yield 0, i.e. column 0. Names shorter than eight characters make
		/// Substring or Remove throw ArgumentOutOfRangeException.
		/// </summary>
		public static int GetColumnIndex(string columnName) {
			var result = -1;

			if(string.Equals(_lastColumnName, columnName)) {
				result = _lastColumnIndex;
			} else if(columnName != null && columnName.Length > 0) {
				columnName = columnName.Substring(3); //Remove the leading "Col" from "Col0Value"
				columnName = columnName.Remove(columnName.Length - 5); //Remove the trailing "Value"

				var success = Int32.TryParse(columnName, out result);
				_lastColumnName = columnName;
				_lastColumnIndex = result;
			}
			return result;
		}


		/// <summary>
		/// The format comes from a resource string; SetCell uses the result as the PropertyChanged
		/// name.
		/// </summary>
		public static string GetColumnName(int columnIndex) {
			return string.Format(Properties.Resources.Excel_Value_ColumnIndex, columnIndex);
		}


		/// <summary>
		/// Used for column 0 and always gives text: the entity's Content when an entity exists,
		/// otherwise the array value's ToString, with an empty string when both are absent.
		/// </summary>
		string GetCellText(int colIndex) {
			var result = string.Empty;

			GarlaLio.Models.Entities.WpExcelCell cell = null;
			if(_rowCells != null) {
				cell = _rowCells.FirstOrDefault(c => c.ColumnIndex == colIndex);
				if(cell != null) result = cell.Content;
			}

			if(cell == null) {
				if(colIndex >= 0 && _rowStaticCells != null && colIndex < _rowStaticCells.Length) {
					var o = _rowStaticCells[colIndex];
					result = o?.ToString() ?? "";
				}
			}

			return result;
		}


		/// <summary>
		/// Entity content that parses as a double under the current culture is returned boxed as a
		/// double, e.g. "12.5" → 12.5 with a dot decimal separator; other content is returned as
		/// the raw string. Array values are returned exactly as stored.
		/// </summary>
		object GetCellObj(int colIndex) {
			object result = null;

			GarlaLio.Models.Entities.WpExcelCell cell = null;
			if(_rowCells != null) {
				cell = _rowCells.FirstOrDefault(c => c.ColumnIndex == colIndex);
				if(cell != null) {
					double d = 0;
					if(cell.Content != null && Double.TryParse(cell.Content, out d)) {
						result = d;
					} else {
						result = cell.Content;
					}
				}
			}

			if(cell == null) {
				if(colIndex >= 0 && _rowStaticCells != null && colIndex < _rowStaticCells.Length) {
					result = _rowStaticCells[colIndex];
				}
			}

			return result;
		}


		/// <summary>
		/// Column 0 takes the text path, positive columns the typed path, and a negative index such
		/// as -1 from an unusable name returns null.
		/// </summary>
		public object GetCell(int colIndex) {
			object result = null;

			if(colIndex == 0) {
				result = GetCellText(colIndex);
			} else if(colIndex > 0) {
				result = GetCellObj(colIndex);
			}

			return result;
		}


		public object GetCell(string colName) {
			var index = GetColumnIndex(colName);

			return GetCell(index);
		}


		/// <summary>
		/// Entity cells store the value as a string (null becomes ""), while array cells store the
		/// object itself. If the index lies beyond the array, the array is grown to MaxColumnCount
		/// first; a value still out of range is dropped without notification. Negative indexes are
		/// ignored.
		/// </summary>
		public void SetCell(int colIndex, object value) {
			var flagSet = false;
			if(colIndex >= 0) {
				if(_rowCells != null) {
					var cell = _rowCells.FirstOrDefault(c => c.ColumnIndex == colIndex);
					if(cell != null) {
						cell.Content = value?.ToString() ?? "";
						flagSet = true;
					}
				}
				if(!flagSet) {
					if(_rowStaticCells == null || colIndex >= _rowStaticCells.Length) {
						ResizeStaticData(TableSettings.MaxColumnCount);
					}
					if(colIndex < _rowStaticCells.Length) {
						_rowStaticCells[colIndex] = value;
						flagSet = true;
					}
				}
				if(flagSet) OnPropertyChanged(GetColumnName(colIndex));
			}
		}


		public void SetCell(string columnName, object value) {
			var colIndex = GetColumnIndex(columnName);
			SetCell(colIndex, value);
		}


		/// <summary>
		/// No array fallback: returns null for array-only rows or when no entity has this column.
		/// </summary>
		public GarlaLio.Models.Entities.WpExcelCell GetDbCell(int colIndex) {
			GarlaLio.Models.Entities.WpExcelCell result = null;

			if(_rowCells != null) {
				result = _rowCells.FirstOrDefault(c => c.ColumnIndex == colIndex);
			}

			return result;
		}


		#endregion


		#region IBrimeZoGridDelegate Interface

		/// <summary>
		/// The grid asks for each cell's content by index, so display uses the same
		/// entity-then-array lookup and the typed or text result from GetCell.
		/// </summary>
		public override object GetCellContent(BrimeZoGridCellArgs args) {
			return GetCell(args.ColumnIndex);
		}

		#endregion


		#region Private methods


		/// <summary>
		/// The direction depends on the column-2 entity's Data. When it equals RowType.Data, the
		/// row-type flags are OR-ed into the entity's CellFlags, which adds bits and never clears
		/// them. Otherwise the entity's flags are read back into rowType. Nothing happens without
		/// an entity at column 2.
		/// </summary>
		void OnIsEditableChanged() {
			var cell = this.GetDbCell(2);
			if(cell != null) {
				if((RowType) cell.Data == GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.Data) {
					if(this.Has(RowType.BalancesAssets)) {
						cell.CellFlags |= WpCellFlags.CreditBalance;
					}
					if(this.Has(RowType.BalancesLiabilitiesEquity)) {
						cell.CellFlags |= WpCellFlags.DebitBalance;
					}
					// IncExpMasterRow is set only when the row has neither IncExp nor Ratios.
					if(!this.Has(RowType.IncExp)) {
						if(!this.Has(RowType.Ratios)) {
							cell.CellFlags |= WpCellFlags.IncExpMasterRow;
						}
					}
					if(this.Has(RowType.IncExp)) {
						cell.CellFlags |= WpCellFlags.IncomeRow;
					}
					if(this.Has(RowType.Expenditure)) {
						cell.CellFlags |= WpCellFlags.ExpenditureRow;
					}
					if(this.Has(RowType.DataMainTotal)) {
						cell.CellFlags |= WpCellFlags.MainTotalRow;
					}
					if(this.Has(RowType.DataTotal)) {
						cell.CellFlags |= WpCellFlags.TotalRow;
					}
					if(this.Has(RowType.Ratios)) {
						cell.CellFlags |= WpCellFlags.PercentRow;
					}
				} else {
					if(cell.HasCellFlag(WpCellFlags.IncomeRow)) {
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.IncExp;
					}
					// Income and expenditure flags both map to the same IncExp row type.
					if(cell.HasCellFlag(WpCellFlags.ExpenditureRow)) {
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.IncExp;
					}
					if(cell.HasCellFlag(WpCellFlags.MainTotalRow)) {
						// A main-total cell only clears Data here; no total row type is added.
						rowType &= ~(GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.Data);            //Remove flag
					}
					if(cell.HasCellFlag(WpCellFlags.TotalRow)) {
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.DataTotal;
					}
					if(cell.HasCellFlag(WpCellFlags.PercentRow)) {
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.Ratios;
					}
					if(cell.HasCellFlag(WpCellFlags.AssetsRow)) {
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.BalancesAssets;
					}
					if(cell.HasCellFlag(WpCellFlags.AssetsTotalRow)) {
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.BalancesAssetsTotal;
					}
					if(cell.HasCellFlag(WpCellFlags.EquityRow)) {
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.BalancesLiabilitiesEquity;
					}
					if(cell.HasCellFlag(WpCellFlags.SubTotalRow)) {
						rowType &= ~(GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.Data);            //Remove flag
						rowType |= GarlaLio.Accounting.Reports.Excel.ViewModels.RowType.DataSubTotal;       //Set flag
					}
				}
			}
		}


		#endregion


		/// <summary>
		/// Uses the copy constructor, so the copy shares the entity objects and array values with
		/// this row.
		/// </summary>
		public BaseEditableRow CreateCopy() {
			return new BaseEditableRow(this);
		}


		/// <summary>
		/// Returns true when the array is created or replaced. Existing values keep their
		/// positions, and new slots start as null.
		/// </summary>
		public bool ResizeStaticData(int newSize) {
			if(_rowStaticCells != null) {
				if(_rowStaticCells.Length != newSize) {    //Existing column count isn't equal to config setting
					var newRow = new object[newSize];
					Array.Copy(_rowStaticCells, newRow, _rowStaticCells.Length);
					_rowStaticCells = newRow;
					return true;
				}
			} else {   //_rowStaticCells was null - perhaps a row in a data report was added after report was started
				_rowStaticCells = new object[newSize];
				return true;
			}
			return false;
		}


		/// <summary>
		/// Inserts newCellValue at columnIndex and moves every later column one place right.
		/// </summary>
		public void InsertNewColumn(int columnIndex, object newCellValue) {
			ResizeStaticData(TableSettings.MaxColumnCount);

			if(_rowCells != null) {
				// An entity is appended at the highest index + 1, holding the current value there,
				// so the shift has an entity slot to write into; Max requires a non-empty list.
				var colNumber = _rowCells.Max(c => c.ColumnIndex);
				var lastCell = new GarlaLio.Models.Entities.WpExcelCell {
					ColumnIndex = colNumber + 1,
					Content = GetCell(colNumber + 1)?.ToString() ?? "",
					CellEditable = true
				};
				_rowCells.Add(lastCell);
			}

			//Iterate from right to left
			for(var i = TableSettings.MaxColumnCount - 1; i >= columnIndex; i -= 1) {
				var o = GetCell(i);
				SetCell(i + 1, o);
			}
			// The inserted value is stored as its string form, with "" for null.
			SetCell(columnIndex, newCellValue?.ToString() ?? "");
		}


		/// <summary>
		/// Shifts values left from columnIndex, then clears the last column.
		/// </summary>
		public void DeleteColumn(int columnIndex) {
			// Left to right, so each value is read before it is overwritten. With MaxColumnCount 5
			// and deletion at 1, the copies are 2→1, 3→2 and 4→3.
			for(var i = columnIndex; i < TableSettings.MaxColumnCount - 1; i += 1) {
				var o = GetCell(i + 1);
				SetCell(i, o);
			}
			// Writing null empties the last column: an array slot becomes null and an entity's
			// content becomes "".
			SetCell(TableSettings.MaxColumnCount - 1, null);

			if(_rowCells != null) {
				// After the shift, entities sharing the highest ColumnIndex are written again
				// through SetCell, starting at position DefaultFirstDynamicColumnIndex within that
				// group.
				if(_rowCells.Count > GarlaLio.Models.Entities.ReportDefinition.DefaultFirstDynamicColumnIndex) {   // First dynamic column = 2
					var colNumber = _rowCells.Max(c => c.ColumnIndex);
					var cellsInRow = _rowCells.Where(c => c.ColumnIndex == colNumber).ToList();
					for(var i = GarlaLio.Models.Entities.ReportDefinition.DefaultFirstDynamicColumnIndex; i < cellsInRow.Count; i += 1) {
						SetCell(cellsInRow[i].ColumnIndex, cellsInRow[i].Content);
					}
				}
			}
		}



		#region Named Properties

		/// <summary>
		/// Col0Value–Col30Value give 31 fixed names for binding, matching the pattern
		/// GetColumnIndex parses; columns above 30 are reachable only through GetCell and SetCell.
		/// </summary>
		public object Col0Value {
			get { return GetCell(0); }
			set { SetCell(0, value); }
		}
		public object Col1Value {
			get { return GetCell(1); }
			set { SetCell(1, value); }
		}
		public object Col2Value {
			get { return GetCell(2); }
			set { SetCell(2, value); }
		}
		public object Col3Value {
			get { return GetCell(3); }
			set { SetCell(3, value); }
		}
		public object Col4Value {
			get { return GetCell(4); }
			set { SetCell(4, value); }
		}
		public object Col5Value {
			get { return GetCell(5); }
			set { SetCell(5, value); }
		}
		public object Col6Value {
			get { return GetCell(6); }
			set { SetCell(6, value); }
		}
		public object Col7Value {
			get { return GetCell(7); }
			set { SetCell(7, value); }
		}
		public object Col8Value {
			get { return GetCell(8); }
			set { SetCell(8, value); }
		}
		public object Col9Value {
			get { return GetCell(9); }
			set { SetCell(9, value); }
		}
		public object Col10Value {
			get { return GetCell(10); }
			set { SetCell(10, value); }
		}
		public object Col11Value {
			get { return GetCell(11); }
			set { SetCell(11, value); }
		}
		public object Col12Value {
			get { return GetCell(12); }
			set { SetCell(12, value); }
		}
		public object Col13Value {
			get { return GetCell(13); }
			set { SetCell(13, value); }
		}
		public object Col14Value {
			get { return GetCell(14); }
			set { SetCell(14, value); }
		}
		public object Col15Value {
			get { return GetCell(15); }
			set { SetCell(15, value); }
		}
		public object Col16Value {
			get { return GetCell(16); }
			set { SetCell(16, value); }
		}
		public object Col17Value {
			get { return GetCell(17); }
			set { SetCell(17, value); }
		}
		public object Col18Value {
			get { return GetCell(18); }
			set { SetCell(18, value); }
		}
		public object Col19Value {
			get { return GetCell(19); }
			set { SetCell(19, value); }
		}
		public object Col20Value {
			get { return GetCell(20); }
			set { SetCell(20, value); }
		}
		public object Col21Value {
			get { return GetCell(21); }
			set { SetCell(21, value); }
		}
		public object Col22Value {
			get { return GetCell(22); }
			set { SetCell(22, value); }
		}
		public object Col23Value {
			get { return GetCell(23); }
			set { SetCell(23, value); }
		}
		public object Col24Value {
			get { return GetCell(24); }
			set { SetCell(24, value); }
		}
		public object Col25Value {
			get { return GetCell(25); }
			set { SetCell(25, value); }
		}
		public object Col26Value {
			get { return GetCell(26); }
			set { SetCell(26, value); }
		}
		public object Col27Value {
			get { return GetCell(27); }
			set { SetCell(27, value); }
		}
		public object Col28Value {
			get { return GetCell(28); }
			set { SetCell(28, value); }
		}
		public object Col29Value {
			get { return GetCell(29); }
			set { SetCell(29, value); }
		}
		public object Col30Value {
			get { return GetCell(30); }
			set { SetCell(30, value); }
		}

		#endregion

	}
}
