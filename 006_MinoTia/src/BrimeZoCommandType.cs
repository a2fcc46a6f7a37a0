using System;


namespace MinoTia
{
	/// <summary>
	/// A special command to apply to a cell range or whole BrimeZoGrid.
	/// </summary>
	[Flags]
	public enum BrimeZoCommandType
	{
		/// <summary>
		/// No command has been set.
		/// </summary>
		None = 0x0,		// <== YES, IT'S SUPPOSED TO BE 0
		
		/// <summary>
		/// Enables editing for a cell range or puts the grid back into 'select' mode.
		/// </summary>
		Edit = 0x1,

		/// <summary>
		/// Sets an empty value for a cell range that's in editable mode.
		/// </summary>
		Add = 0x2,

		/// <summary>
		/// Sets an empty value for a cell range that's not editable.
		/// </summary>
		Delete = 0x4,

		/// <summary>
		/// Adds a column to the grid.
		/// </summary>
		AddColumn = 0x8,

		/// <summary>
		/// Deletes a column from the grid.
		/// </summary>
		DeleteColumn = 0x10,

		/// <summary>
		/// Restores the grid to how it looked before the previous change.
		/// </summary>
		Undo = 0x20,

		/// <summary>
		/// Restores the grid to how it looked at the most recent save.
		/// </summary>
		UndoAll = 0x40,

		/// <summary>
		/// Flips a confirmation flag for a cell range.
		/// </summary>
		ConfirmValue = 0x80,

		/// <summary>
		/// Flips a confirmation flag for the whole grid.
		/// </summary>
		ConfirmAllValues = 0x100,

		/// <summary>
		/// Inserts a non-breaking space into the currently-selected cell's value.
		/// </summary>
		AddNonBreakingSpace = 0x200
	}
}
