/*
 * Builds a six-column table with a total footer row and a value-update function that sums each
 * column. The parameterless constructor sets up the footer and the callback. The list overload
 * chains to it and then adds a main header row and a unit header row.
 */
using System.Collections.Generic;
using System.Linq;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
	public class Editable6ColumnsPercentTable : BaseExcelTable
	{
		public Editable6ColumnsPercentTable()
			: base(ReportTexts.a540_R_FolgeSkontoTableExcelCaption)
		{
			NewRow = new RowSettings(CreateHeader.VermogensartVermogensstand, RowTypes.InsteadMonthRow);
			var totalRow = CreateRow(RowTypes.Footer3_Total, "", "", "", "", "", "");
			var columnStyles = new Dictionary<int, BrimeZoCellStyle>();
			columnStyles.Add(0, BrimeZoCellStyles.T_ReadonlyLeftText);
			columnStyles.Add(1, BrimeZoCellStyles.T_ReadonlyLeftText);
			columnStyles.Add(2, BrimeZoCellStyles.T_ReadonlyLeftText);
			columnStyles.Add(3, BrimeZoCellStyles.RT_ReadonlyNumber);
			// Cells 0 to 2 of the total row are read-only text and cell 3 is a read-only number.
			// Cells 4 and 5 get no style from this dictionary.
			totalRow.StyleRow(new RowStyle(columnStyles));
			FooterRows.Add(totalRow);

			AddUpdateValueFunction(Function_Sum6);
		}

		/// <summary>
		/// columnNames and units must each hold at least six entries, because indexes 0 to 5 are
		/// read.
		/// </summary>
		public Editable6ColumnsPercentTable(List<string> columnNames, List<string> units)
			: this()
		{
			HeaderRows.Add(CreateRow(RowTypes.Header1_Main, columnNames[0], columnNames[1], columnNames[2],
									 columnNames[3], columnNames[4], columnNames[5]));

			HeaderRows.Add(CreateRow(RowTypes.Header2_Unit, units[0], units[1], units[2], units[3], units[4], units[5]));
		}

		protected void Function_Sum6(BrimeZoGrid excelGrid,
							IEnumerable<BrimeZoRowViewModel> allRows,
							BrimeZoRowViewModel sourceRow,
							int columnIndex,
							string columnName)
		{
			var excelRow = sourceRow as BaseEditableRow;
			// Same trigger as the five-column table: a null source row, or a boundary row matching
			// the column.
			if (sourceRow == null || (excelRow != null && excelRow.RowType.Is(RowTypes.Boundary) && excelRow.ColumnName(columnName)))
			{
				int startRow = 0;
				var columnCount = Settings.ColumnCount;
				// startRow doubles as the first column index, so every column from 0 to
				// ColumnCount-1 is summed, e.g. 0 to 5 for six columns.
				for (var sumColumnIndex = startRow; sumColumnIndex < columnCount; sumColumnIndex += 1)
				{
					allRows.Sum(sumColumnIndex);
				}
			}
		}
	}
}
