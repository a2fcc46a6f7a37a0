namespace MinoTia
{
	/// <summary>
	/// A function that can operate on a range of numeric values.
	/// </summary>
	public interface IBrimeZoFunction
	{
		/// <summary>
		/// Runs this calculation only if the value(s) it operates on has/have changed.
		/// </summary>
		/// <param name="excelGrid">The control whose cells contain the numeric values to operate on.</param>
		/// <param name="rowIndex">The user-visible row index of the value that's in the cell that's changing.</param>
		/// <param name="colIndex">The column index of the value that's in the cell that's changing.</param>
		/// <param name="colName">The column name of the cell whose value is changing.</param>
		void CalculateIfNeeded(BrimeZoGrid excelGrid, int rowIndex, int colIndex, string colName);

		/// <summary>
		/// Runs this calculation.
		/// </summary>
		/// <param name="excelGrid">The control whose cells contain the numeric values to operate on.</param>
		void Calculate(BrimeZoGrid excelGrid);
	}
}
