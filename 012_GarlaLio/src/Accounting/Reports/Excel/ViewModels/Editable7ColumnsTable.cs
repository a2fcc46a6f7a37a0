/*
 * Builds grid table models that each set up new-row settings, two header rows and a footer row in
 * the constructor, and register a sum callback with the base table. The callbacks run only when no
 * source row is given or when an editable body row whose column matches the changed column name
 * triggers them. They then recompute values over all rows, with bounds taken from the grid
 * settings. The variants differ in which leading column is excluded and in whether a second update
 * runs.
 */
using System;
using GarlaLio.MVVM;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
	public class Editable7ColumnsTable : BaseExcelTable {

		public Editable7ColumnsTable(DateTime date) : base(7)
		{
			NewRow = new RowSettings(1, 6) { StyleName = RowStyles.LastBoundColumnReadonlyStyle };
			// Passes Function_Sum7 to the base Function method as the values-update callback, so
			// later grid recalculations go through it.
			Function(new BrimeZoFunction<BrimeZoRowViewModel>.UpdateValuesDelegate(Function_Sum7));

			// Seven header cells match the seven columns from base(7); the last one shows the
			// table date in the shared date format.
			HeaderRows.Add(new BaseStaticRow(this, RowType.TBL_COLUMH_HEADRT, "", "", "Brutto", "Verm. St.", "Abschrbt.", "Netto", date.ToString(ExcelConstants.DateFormat)));
			HeaderRows.Add(new BaseStaticRow(this, RowType.TBL_COLUMH_HEADRT, "", Settings.TodayText, Settings.TodayText, Settings.TodayText, Settings.TodayText, Settings.TodayText, Settings.TodayText));
			FooterRows.Add(new BaseStaticRow(this, RowType.TBL_COLUMN_FOOTR, "", "", "", "", "", "", ""));
		}

		protected void Function_Sum7(BrimeZoGrid excelGrid, System.Collections.Generic.IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
		{
			var editableRow = sourceRow as BaseEditableRow;
			// A null source row forces a full recalculation. A source row that is not a
			// BaseEditableRow, is not a body row, or does not match columnName changes nothing, so
			// edits to header or footer rows are ignored.
			if (sourceRow == null || (editableRow != null && editableRow.HasRowType(RowType.TBL_ROW_BODY) && editableRow.MatchesColumn(columnName)))
			{
				var startRowIndex = Settings.RowIndexFirst;
				// Derived from the column count, not the row count: if ColumnCount is 7, this is
				// 6, and the same value is passed in three argument positions.
				var endRowIndex = Settings.ColumnCount - 1; // Only one grid with many rows, not multiple grids

				allRows.UpdateValues(startRowIndex, endRowIndex, endRowIndex, startRowIndex, endRowIndex);
			}
		}
	}

	public class Editable7ColumnsUrsprungTable : BaseExcelTable {

		/// <summary>
		/// Kept in a field besides being used for the date header cell.
		/// </summary>
		private DateTime date;

		public Editable7ColumnsUrsprungTable(DateTime date) : base(7)
		{
			this.date = date;
			NewRow = new RowSettings(1, 6) { StyleName = RowStyles.LastBoundColumnReadonlyStyle };
			Function(new BrimeZoFunction<BrimeZoRowViewModel>.UpdateValuesDelegate(Function_Sum7));

			// Column 1 is labelled "Urspr. AHK"; Function_Sum7 below starts one position later so
			// that this column is left out of the sums.
			HeaderRows.Add(new BaseStaticRow(this, RowType.TBL_COLUMH_HEADRT, "", "Urspr. AHK", "", "Brutto", "Verm. St.", "Netto", date.ToString(ExcelConstants.DateFormat)));
			HeaderRows.Add(new BaseStaticRow(this, RowType.TBL_COLUMH_HEADRT, "", Settings.TodayText, Settings.TodayText, Settings.TodayText, Settings.TodayText, Settings.TodayText, Settings.TodayText));

			// This footer row is given nine cell values; the first two cells get separate readonly
			// left-text styles, keyed by column index.
			var footerRow6Extra = new BaseStaticRow(this, RowType.TBL_COLUMN_FOOTR, "", "", "", "", "", "", "", "", "");
			footerRow6Extra.Style(new RowStyle(new System.Collections.Generic.Dictionary<int, BrimeZoCellStyle> {
				{ 0, BrimeZoCellStyles.T_ReadonlyLeftText },
				{ 1, BrimeZoCellStyles.RT_ReadonlyLeftText }
			}));
			FooterRows.Add(footerRow6Extra);
		}

		protected void Function_Sum7(BrimeZoGrid excelGrid, System.Collections.Generic.IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
		{
			var editableRow = sourceRow as BaseEditableRow;
			if (sourceRow == null || (editableRow != null && editableRow.HasRowType(RowType.TBL_ROW_BODY) && editableRow.MatchesColumn(columnName)))
			{
				var startRowIndex = Settings.RowIndexFirst;
				var endRowIndex = Settings.ColumnCount - 1; // Only one grid with many rows, not multiple grids

				// UrsprungAHK must not be added
				allRows.UpdateValues(startRowIndex + 1, endRowIndex, endRowIndex, startRowIndex + 1, endRowIndex);
			}
		}
	}

	public class Editable8ColumnsExUrsprungTable : BaseExcelTable {

		private DateTime date;

		protected void Function_Sum8Extra(BrimeZoGrid excelGrid, System.Collections.Generic.IEnumerable<BrimeZoRowViewModel> allRows, BrimeZoRowViewModel sourceRow, int columnIndex, string columnName)
		{
			var editableRow = sourceRow as BaseEditableRow;
			// Uses the same trigger rule as the seven-column callbacks. It then runs two updates
			// in order: the shifted range that skips the first data column, followed by a
			// single-argument update at ColumnCount - 1.
			if (sourceRow == null || (editableRow != null && editableRow.HasRowType(RowType.TBL_ROW_BODY) && editableRow.MatchesColumn(columnName)))
			{
				var startRowIndex = Settings.RowIndexFirst;
				var endRowIndex = Settings.ColumnCount - 1; // Only one grid with many rows, not multiple grids

				// Update first 7 columns, UrsprungAHK must not be added
				allRows.UpdateValues(startRowIndex + 1, endRowIndex, endRowIndex, startRowIndex + 1, endRowIndex);
				// Update the last(!) 8th column (= Ausserordentliche AHK)
				allRows.UpdateValues(Settings.ColumnCount - 1);
			}
		}
	}
}
