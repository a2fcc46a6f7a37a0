namespace MinoTia
{
	/// <summary>
	/// The possible sources (i.e., UI elements) that raised BrimeZoCommand-related events.
	/// </summary>
	public enum BrimeZoCommandSourceType
	{
		/// <summary>
		/// The source of the event was a context menu.
		/// </summary>
		ContextMenu,

		/// <summary>
		/// The source of the event was a command column.
		/// </summary>
		CommandColumn,

		/// <summary>
		/// The event was raised programmatically.
		/// </summary>
		Programmatic,

		/// <summary>
		/// The source of the event was a column header.
		/// </summary>
		ColumnHeaderCommand,

		/// <summary>Same as CommandColumn.</summary>
		CellColumnCommand = CommandColumn,

		/// <summary>Same as ColumnHeaderCommand.</summary>
		ColumnHeader = ColumnHeaderCommand,

		/// <summary>Same as ColumnHeaderCommand.</summary>
		Header = ColumnHeaderCommand
	}
}
