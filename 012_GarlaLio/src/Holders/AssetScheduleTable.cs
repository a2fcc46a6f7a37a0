/*
 * Maintains an editable grid of fixed-asset movements with twenty columns. Each data row holds
 * acquisition-cost movements in columns 2 to 8 and depreciation movements in columns 10 to 16,
 * from which the code derives closing balances, net book values and a totals row. SumRowColumns
 * and SumRowColumnsWithSign write the two closing balances of a row, and ComputeDifferenceRow
 * derives the current and prior net values from them. Each of the three calls RecalcLastRow to
 * retotal columns 9 to 17 once its changedColumn passes a threshold. Rows in _userAddedRows are
 * skipped by the closing-balance methods and receive running subtotals in RecalcLastRow.
 * RefreshItemRows rolls referenced rows into a new period and then reruns the three row methods in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Models.Entities;

namespace Holders
{
	internal class AssetScheduleTable : BasicExcelTable
	{
		/// <summary>
		/// Grid column positions start at 2; column 1 is set as a text field by both row
		/// initialisers.
		/// </summary>
		public enum ColumnIdx
		{
			VortragAhk = 2,
			AnpassungUmAhk = 3,
			ZugaengeAhk = 4,
			FkZinsenAhk = 5,
			AbgaengeAhk = 6,
			UmbuchungenAhk = 7,
			BpAnpassungAhk = 8,
			EndBestandAhk = 9,
			VortragAfa = 10,
			AnpassungUmAfa = 11,
			ZugaengeAfa = 12,
			ZuschreibungenAfa = 13,
			AbgaengeAfa = 14,
			UmbuchungenAfa = 15,
			BpAnpassungAfa = 16,
			EndBestandAfa = 17,
			StandStichtag = 18,
			StandVorjahr = 19,
		}

		/// <summary>
		/// Uses the same numbering as ColumnIdx for columns 2 through 16 and ends before the
		/// depreciation closing balance.
		/// </summary>
		public enum DepreciationColumn
		{
			CarryForwardAhk = 2,
			AdjustmentTransferAhk = 3,
			AdditionsAhk = 4,
			InterestAhk = 5,
			DisposalsAhk = 6,
			ReclassificationsAhk = 7,
			AuditAdjustmentAhk = 8,
			ClosingBalanceAhk = 9,
			CarryForwardAfa = 10,
			AdjustmentTransferAfa = 11,
			AdditionsAfa = 12,
			WriteUpsAfa = 13,
			DisposalsAfa = 14,
			ReclassificationsAfa = 15,
			AuditAdjustmentAfa = 16,
		}

		private const int InitialRows = 20;
		/// <summary>
		/// Holds rows created by InitUserRow; these are excluded from the closing-balance formulas
		/// and act as subtotal rows in RecalcLastRow.
		/// </summary>
		private readonly List<ReportRowCell> _userAddedRows;

		public override int TotalColumns => 20;

		private static string Tablename => GarlaLioAppSettings.Default.Anlagenspiegel;

		protected override void BaseExcelTable_EditCell(object sender, BrimeZoGridEditCellArgs e)
		{
			// Both closing balances and both net values are computed by the code, so direct edits
			// to them are cancelled; edits to other columns go to the base handler.
			if (e.ColumnIdx == (int)ColumnIdx.EndBestandAhk ||
				e.ColumnIdx == (int)ColumnIdx.EndBestandAfa ||
				e.ColumnIdx == (int)ColumnIdx.StandStichtag ||
				e.ColumnIdx == (int)ColumnIdx.StandVorjahr)
			{
				e.Cancel = true;
				return;
			}
			base.BaseExcelTable_EditCell(sender, e);
		}

		protected override void BaseExcelTable_DeleteRow(object sender, BrimeZoGridDeleteRowArgs e)
		{
			// Row deletion through the grid is refused; this class adds its rows through InitRow
			// and InitUserRow.
			e.Cancel = true;
		}

		protected override void BaseExcelTable_AddRow(object sender, BrimeZoGridAddRowArgs e)
		{
			e.Cancel = true;
		}

		private void InitRow(IReportItem reportItem, int[] excelDataRow)
		{
			var cells = CreateCells(excelDataRow);
			cells[1].CellFlags = WpCellFlags.Textfield;
			var rowViewModel = new ReportRowCell(RowType.DataRow, cells, this, reportItem.Id, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
			ExcelData.Add(rowViewModel);
		}

		private void InitUserRow(IReportItem reportItem, int[] excelDataRow)
		{
			var cells = CreateCells(excelDataRow);
			cells[1].CellFlags = WpCellFlags.Textfield;
			// Unlike InitRow, this passes Tablename from the third string argument onward, and it
			// records the row in _userAddedRows with a check against a duplicate entry.
			var rowViewModel = new ReportRowCell(RowType.DataRow, cells, this, reportItem.Id, "", "", Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename, Tablename);
			ExcelData.Add(rowViewModel);
			if (!_userAddedRows.Contains(rowViewModel))
			{
				_userAddedRows.Add(rowViewModel);
			}
		}

		protected void SumRowColumns(BrimeZoGrid grid, IEnumerable<BrimeZoRowViewModel> excelData, BrimeZoRowViewModel row, int changedColumn, string data)
		{
			var rowViewModel = row as BaseEditableRow;
			if (rowViewModel == null)
			{
				return;
			}
			if (_userAddedRows.Contains(rowViewModel) || HeaderRows.Contains(rowViewModel) || !rowViewModel.IsRowType(RowType.DataRow))
			{
				return;
			}
			// Edits in depreciation or net-value columns leave the acquisition closing balance
			// unchanged.
			if (changedColumn > (int)ColumnIdx.BpAnpassungAhk)
			{
				return;
			}
			//Endbestand AHK = Vortragswert + alle Bewegungen AHK
			double sumAHK = 0.0;
			for (var x = (int)ColumnIdx.VortragAhk; x < (int)ColumnIdx.VortragAfa; x++)
			{
				if (x == (int)ColumnIdx.EndBestandAhk)
				{
					continue;
				}
				var val = rowViewModel[x] as double?;
				if (val == null)
				{
					continue;
				}
				// The offset from column 3 selects the sign rule. Disposals (6) are subtracted as
				// a magnitude; adjustments (3), reclassifications (7) and audit adjustments (8)
				// keep their sign; carry-forward, additions and interest (2, 4, 5) are added as
				// magnitudes. Example: a carry-forward of 1000, additions of 200, disposals of -50
				// and an adjustment of -30 give 1000+200-50-30 = 1120.
				switch (x - (int)ColumnIdx.AnpassungUmAhk)
				{
					case 3:
						sumAHK -= Math.Abs(val.Value);
						break;
					case 0:
					case 4:
					case 5:
						sumAHK += val.Value;
						break;
					default:
						sumAHK += Math.Abs(val.Value);
						break;
				}
			}
			rowViewModel[(int)ColumnIdx.EndBestandAhk] = sumAHK;
			// A positive changedColumn retotals columns 9 to 17, which covers both closing
			// balances and every depreciation movement column.
			if (changedColumn > 0)
			{
				RecalcLastRow(excelData, (int)ColumnIdx.EndBestandAhk, (int)ColumnIdx.EndBestandAfa);
			}
		}

		private void RecalcLastRow(IEnumerable<BrimeZoRowViewModel> excelData, int first, int last)
		{
			var excelDataList = excelData.ToList();
			// Only the first SumRow receives the grand total; if there is none, every row is
			// treated as an ordinary row.
			var sumRow = excelDataList.OfType<BaseEditableRow>().Where(row => row.IsRowType(RowType.SumRow)).ToList().FirstOrDefault();
			// Every column from first to last is totalled; with first equal to last just that
			// single column is done.
			for (var x = first; x <= last; x++)
			{
				var sum = 0.0;
				var subtotal = 0.0;
				foreach (var row in excelDataList)
				{
					var editableRow = row as BaseEditableRow;
					if (editableRow == null)
					{
						continue;
					}
					// A user-added row receives the subtotal of the rows counted since the last
					// reset and then starts a new subtotal; its own value never enters the grand
					// total.
					if (_userAddedRows.Contains(editableRow) && !Equals(editableRow, sumRow))
					{
						editableRow[x] = subtotal;
						subtotal = 0.0;
						continue;
					}
					var reportRow = row as ReportRowCell;
					if (reportRow != null)
					{
						// Headings and level 0 rows reset the subtotal before their own value, if
						// any, is counted.
						if (reportRow.IsHeading || reportRow.Level == 0)
						{
							subtotal = 0.0;
						}
					}
					if (Equals(editableRow, sumRow))
					{
						// The sum row gets the total of the rows above it in list order; rows
						// below it are still visited, but their values never reach it.
						editableRow[x] = sum;
					}
					else if (!HeaderRows.Contains(row) && !FooterRows.Contains(row))
					{
						var sumCell = editableRow[x] as double?;
						if (sumCell != null)
						{
							sum += sumCell.Value;
							subtotal += sumCell.Value;
						}
					}
				}
			}
		}

		protected void SumRowColumnsWithSign(BrimeZoGrid grid, IEnumerable<BrimeZoRowViewModel> excelData, BrimeZoRowViewModel row, int changedColumn, string data)
		{
			var rowViewModel = row as BaseEditableRow;
			if (rowViewModel == null)
			{
				return;
			}
			if (_userAddedRows.Contains(rowViewModel) || HeaderRows.Contains(rowViewModel) || !rowViewModel.IsRowType(RowType.DataRow))
			{
				return;
			}
			// Returns for changed columns 3 to 9, so acquisition edits skip this method, while
			// column 2, smaller values and every depreciation column still proceed.
			if (changedColumn > (int)ColumnIdx.VortragAhk && changedColumn < (int)ColumnIdx.VortragAfa)
			{
				return;
			}
			//Endbestand AFA = Vortragswert + alle Bewegungen AFA
			double sum = 0;
			for (var x = (int)ColumnIdx.VortragAfa; x < (int)ColumnIdx.EndBestandAfa; x++)
			{
				var val = rowViewModel[x] as double?;
				if (val == null)
				{
					continue;
				}
				// The offset from column 11 selects the sign rule. Write-ups (13) and disposals
				// (14) are subtracted as magnitudes; adjustments (11), reclassifications (15) and
				// audit adjustments (16) keep their sign; carry-forward (10) and additions (12)
				// are added as magnitudes. Example: 400 carried forward, 100 added and 20 written
				// up give 400+100-20 = 480.
				switch (x - (int)ColumnIdx.AnpassungUmAfa)
				{
					case 2:
					case 3:
						sum -= Math.Abs(val.Value);
						continue;
					case 0:
					case 4:
					case 5:
						sum += val.Value;
						continue;
					default:
						sum += Math.Abs(val.Value);
						continue;
				}
			}
			rowViewModel[(int)ColumnIdx.EndBestandAfa] = sum;
			// Retotals only when changedColumn is above 2, so the call with 2 from RefreshItemRows
			// leaves retotalling to the ComputeDifferenceRow call that follows.
			if (changedColumn > (int)ColumnIdx.VortragAhk)
			{
				RecalcLastRow(excelData, (int)ColumnIdx.EndBestandAhk, (int)ColumnIdx.EndBestandAfa);
			}
		}

		protected void ComputeDifferenceRow(BrimeZoGrid grid, IEnumerable<BrimeZoRowViewModel> excelData, BrimeZoRowViewModel row, int changedColumn, string data)
		{
			var excelDataList = excelData.ToList();
			var rowViewModel = row as BaseEditableRow;
			if (rowViewModel == null)
			{
				return;
			}
			if (HeaderRows.Contains(rowViewModel) || !rowViewModel.IsRowType(RowType.DataRow))
			{
				return;
			}
			// Missing or non-numeric cells count as zero, so closing balances of 1150 and 400 give
			// a net value of 750 at the reporting date; user-added rows are not skipped here.
			double endBestandAhk = (rowViewModel[(int)ColumnIdx.EndBestandAhk] as double?).GetValueOrDefault();
			double endBestandAfa = (rowViewModel[(int)ColumnIdx.EndBestandAfa] as double?).GetValueOrDefault();
			rowViewModel[(int)ColumnIdx.StandStichtag] = endBestandAhk - endBestandAfa;
			double vortragAhk = (rowViewModel[(int)ColumnIdx.VortragAhk] as double?).GetValueOrDefault();
			double vortragAfa = (rowViewModel[(int)ColumnIdx.VortragAfa] as double?).GetValueOrDefault();
			rowViewModel[(int)ColumnIdx.StandVorjahr] = vortragAhk - vortragAfa;
			// The retotal range 9 to 17 leaves out the net-value columns 18 and 19; GetColumnTotal
			// totals those on request.
			if (changedColumn > (int)ColumnIdx.VortragAhk)
			{
				RecalcLastRow(excelDataList, (int)ColumnIdx.EndBestandAhk, (int)ColumnIdx.EndBestandAfa);
			}
		}

		public double GetColumnTotal(ColumnIdx colIdx)
		{
			var sumRow = ExcelData.OfType<BaseEditableRow>().Where(row => row.IsRowType(RowType.SumRow)).ToList().FirstOrDefault();
			if (sumRow == null)
			{
				return 0.0;
			}
			// Retotals only the requested column before reading it, so columns 18 and 19 are also
			// current; the method returns 0 when there is no sum row or the cell is not numeric.
			RecalcLastRow(ExcelData, (int)colIdx, (int)colIdx);
			var val = sumRow[(int)colIdx];
			return val as double? ?? 0.0;
		}

		public void RefreshItemRows()
		{
			foreach (var rowViewModel in ExcelData)
			{
				var reportRow = rowViewModel as ReportRowCell;
				var cells = reportRow?.Cells;
				if (cells == null)
				{
					continue;
				}
				// Header rows, user data rows, the sum row and rows without a reference id are not
				// rolled forward.
				if (HeaderRows.Contains(reportRow) || reportRow.IsRowType(RowType.UserDataRow) || reportRow.IsRowType(RowType.SumRow))
				{
					continue;
				}
				var referenceId = reportRow.ReferenceId;
				if (referenceId == null || Guid.Empty.Equals(reportRow.ReferenceId))
				{
					continue;
				}
				// Both closing balances become the new carry-forwards, and the current net value
				// becomes the prior-year value.
				reportRow[(int)ColumnIdx.VortragAhk] = reportRow[(int)ColumnIdx.EndBestandAhk];
				reportRow[(int)ColumnIdx.VortragAfa] = reportRow[(int)ColumnIdx.EndBestandAfa];
				reportRow[(int)ColumnIdx.StandVorjahr] = reportRow[(int)ColumnIdx.StandStichtag];
				for (var i = (int)ColumnIdx.AnpassungUmAhk; i < (int)ColumnIdx.StandStichtag; i++)
				{
					// Clears columns 3 to 17 except the two closing balances and the new
					// depreciation carry-forward; only cells that already hold a number are reset
					// to 0.
					if (i == (int)ColumnIdx.EndBestandAhk || i == (int)ColumnIdx.VortragAfa || i == (int)ColumnIdx.EndBestandAfa)
					{
						continue;
					}
					var val = reportRow[i] as double?;
					if (val != null)
					{
						reportRow[i] = 0.0;
					}
				}
				// The changedColumn arguments 1, 2 and 3 each pass the early-return checks. The
				// order matters because ComputeDifferenceRow reads both closing balances. Example:
				// closing balances of 1150 and 400 roll into the carry-forwards and stay 1150 and
				// 400 after recalculation, and both net values become 750.
				SumRowColumns(null, ExcelData, rowViewModel, 1, string.Empty);
				SumRowColumnsWithSign(null, ExcelData, rowViewModel, 2, string.Empty);
				ComputeDifferenceRow(null, ExcelData, rowViewModel, 3, string.Empty);
			}
		}
	}
}
