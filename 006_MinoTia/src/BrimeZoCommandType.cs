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
		AddNonBreakingSpace = 0x200,

		/// <summary>
		/// Flips the confirmation flag for every grid beside this one.
		/// </summary>
		SameParent = 0x400,

		/// <summary>
		/// Inserts a row.
		/// </summary>
		Insert = 0x800,

		/// <summary>
		/// Recomputes the grid from its view model.
		/// </summary>
		Refresh = 0x1000,

		/// <summary>Expands a row's sub rows.</summary>
		Expand = 0x2000,

		/// <summary>Collapses a row's sub rows.</summary>
		Collapse = 0x4000,

		/// <summary>Inserts a column.</summary>
		InsertColumn = 0x8000,

		/// <summary>Shows the row in the control.</summary>
		ShowInControl = 0x10000,

		/// <summary>Prints the row (Excel export).</summary>
		PrintC = 0x20000,

		/// <summary>Prints the row (document).</summary>
		PrintD = 0x40000,

		/// <summary>Same as Add.</summary>
		AddRow = Add,

		/// <summary>Same as Delete.</summary>
		RemoveRow = Delete,

		/// <summary>Same as Undo.</summary>
		UndoRemoveRow = Undo,

		/// <summary>Same as AddColumn.</summary>
		ColumnAdd = AddColumn,

		/// <summary>Same as DeleteColumn.</summary>
		RemoveColumn = DeleteColumn,

		/// <summary>Same as DeleteColumn.</summary>
		ColumnDelete = DeleteColumn,

		/// <summary>Same as ConfirmAllValues.</summary>
		Table = ConfirmAllValues,

		/// <summary>
		/// The header buttons for adding and deleting.
		/// </summary>
		EditColumns = Add | Delete,

		/// <summary>
		/// The commands that need no row: undo, undo all, the confirmation settings and refresh.
		/// </summary>
		ColumnCommand = Undo | UndoAll | ConfirmAllValues | SameParent | Refresh
	}
}
