using System.Windows;
using System.Windows.Controls;


namespace MinoTia
{
	/// <summary>
	/// A row model whose properties can be evaluated by the DataGridBrimeZo control, to perform calculations on hidden columns.
	/// </summary>
	public interface IBrimeZoRowModel
	{
		/// <summary>
		/// Changes the properties of the given Visual based on the properties of this row model.
		/// </summary>
		/// <param name="target">The control to modify.</param>
		/// <param name="containerCell">The containing DataGrid cell.</param>
		/// <param name="sender">The DataGrid being modified.</param>
		/// <param name="column">The column being modified.</param>
		/// <param name="isEditMode">Whether the grid is in edit mode.</param>
		void UpdateBeforeRendering(ref FrameworkElement target, DataGridCell containerCell, BrimeZoGrid sender, BrimeZoGridColumn column, bool isEditMode);
	}
}
