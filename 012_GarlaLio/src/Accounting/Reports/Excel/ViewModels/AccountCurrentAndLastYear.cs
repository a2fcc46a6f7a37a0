/*
 * Wraps one account's name, current sum and previous value, or a bare document-name label, as a
 * body row of an Excel-style grid, and returns those three values by column index. Rows built from
 * an account can add an indented flag to the row type.
 */
using GarlaLio.MVVM;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
	public class AccountCurrentAndLastYear : BaseExcelRow
	{
		private string accountName;

		private double? currentYear;

		private double? lastYear;

		public AccountCurrentAndLastYear(GarlaLio.MVVM.WpBilanzAccount account, bool indented) 
			: base(RowType.TBL_ROW_BODY)
		{
			AccountName = account.Name;
			CurrentYear = account.DisplayCurrentAccountSum;
			LastYear = account.DisplayPreviousValue;
			if (indented)
			{
				// Combined with OR, so the body type passed to the base constructor is kept
				// alongside the indented flag.
				rowType |= RowType.TBL_ROW_ROW_INDENTED;
			}
		}

		/// <summary>
		/// Label-only row: both year values stay null, so columns 1 and 2 return null.
		/// </summary>
		public AccountCurrentAndLastYear(string documentName) : base(RowType.TBL_ROW_BODY)
		{
			AccountName = documentName;
			CurrentYear = new double?();
			LastYear = new double?();
		}

		/// <summary>
		/// Replaces the whole row type, so an indented flag set in the constructor is lost unless
		/// the caller includes it.
		/// </summary>
		public void SetRowType(RowType rowType)
		{
			this.rowType = rowType;
		}

		public string AccountName
		{
			get
			{
				return accountName;
			}
			private set
			{
				accountName = value;
			}
		}

		public double? CurrentYear
		{
			get
			{
				return currentYear;
			}
			private set
			{
				currentYear = value;
			}
		}

		public double? LastYear
		{
			get
			{
				return lastYear;
			}
			private set
			{
				lastYear = value;
			}
		}

		public override object GetCellContent(BrimeZoGridCellArgs args)
		{
			switch (args.ColumnIndex)
			{
				case 0:
					return accountName;
				case 1:
					return CurrentYear;
				case 2:
					return LastYear;
				default:
					break;
			}
			// Any column index other than 0, 1 or 2, negatives included, yields an empty cell.
			return null;
		}
	}
}
