/*
 * Builds a five-column report table with a label column and four value columns, plus a total
 * footer row. When editableColumns is true, the column names and currency become editable default
 * rows. Otherwise they become fixed header rows. The constructor registers Function_Sum5 as the
 * value-update function, which sums the last column.
 */
using System;
using System.Collections.Generic;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
	public class Editable5ColumnsTable : BaseExcelTable
	{
		private const int ColumnCount = 5;

		/// <summary>
		/// When editableColumns is true, columnNames must hold at least four entries. The first
		/// cell of every row stays as the row label.
		/// </summary>
		public Editable5ColumnsTable(bool editableColumns, List<string> columnNames, string currency, DateTime? standAmDatum)
			: base(ReportTexts.a119_R_VermoegensbuchungCaption)
		{
			NewRow = new RowSettings(CreateHeader.VermogensartVermogensstand, RowTypes.InsteadMonthRow)
			{
				Styles = RowStyles.LastBoundColumnReadonlyStyle
			};

			// Function_Sum5 is registered before any rows are added, so recalculation is wired up
			// whatever branch follows.
			AddUpdateValueFunction(Function_Sum5);

			if (editableColumns)
			{
				// The array has ColumnCount slots and index 0 is the label
				// column. For example, the four names fill slots 1 to 4.
				var headerNames = new string[ColumnCount];
				headerNames[0] = "";
				for (var c = 1; c < headerNames.Length; c += 1)
				{
					headerNames[c] = columnNames[c - 1];
				}
				DefaultRows.Add(new RowSettings
				{
					Values = headerNames,
					RowType = RowTypes.SemiEditableRow
				});

				// Each value column gets the same currency, e.g. "EUR" gives ["", "EUR", "EUR",
				// "EUR", "EUR"].
				var currencyRow = new string[ColumnCount];
				currencyRow[0] = "";
				for (int c = 1; c < currencyRow.Length; c += 1)
				{
					currencyRow[c] = currency;
				}
				DefaultRows.Add(new RowSettings
				{
					Values = currencyRow,
					RowType = RowTypes.Unit
				});

				ColumnEditMode = ColumnEditMode.EditableColumns;
			}
			else
			{
				// This branch also reads columnNames[0] to [3], so four entries are needed here as
				// well.
				HeaderRows.Add(CreateRow(RowTypes.Header1_Main, "", columnNames[0], columnNames[1], columnNames[2], columnNames[3]));
				HeaderRows.Add(CreateRow(RowTypes.Header2_Unit, "", currency, currency, currency, currency));
			}

			// Without a date the total row's label cell stays empty.
			var amDatum = "";
			if (standAmDatum != null)
			{
				var datum = $"Stand am {((DateTime)standAmDatum).ToString(ExcelConstants.DateFormat)}";
				amDatum = datum;
			}
			var totalRow = CreateRow(RowTypes.Footer3_Total, amDatum, "", "", "", "");
			// The bordered editable left-text style goes on cell 0 only when it holds the date
			// label.
			if (standAmDatum != null)
			{
				totalRow.StyleRow(new RowStyle(0, new BrimeZoCellStyle(BrimeZoCellStyles.EditableLeftText, BrimeZoCellBorderType.Bottom)));
			}
			FooterRows.Add(totalRow);
		}

		protected void Function_Sum5(BrimeZoGrid excelGrid,
							IEnumerable<BrimeZoRowViewModel> allRows,
							BrimeZoRowViewModel sourceRow,
							int columnIndex,
							string columnName)
		{
			var excelRow = sourceRow as BaseEditableRow;
			// Recalculation runs when there is no source row, or when the source is a boundary row
			// whose column matches columnName. Edits in other rows or columns do nothing.
			if (sourceRow == null || (excelRow != null && excelRow.RowType.Is(RowTypes.Boundary) && excelRow.ColumnName(columnName)))
			{
				int startRow = 0;
				// This is the last column index, e.g. 4 when the settings hold five columns. It is
				// passed as both the source and the target column.
				int sumColumnIndex = Settings.ColumnCount - 1;
				allRows.SumRow(startRow, sumColumnIndex, sumColumnIndex, startRow, sumColumnIndex);
			}
		}
	}
}
