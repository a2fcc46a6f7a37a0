namespace MinoTia
{
	/// <summary>
	/// Represents the possible values a SynMessageBox can return when it's closed.
	/// </summary>
	public enum SynMessageBoxResult
	{
		/// <summary>OK button was pressed.</summary>
		OK,

		/// <summary>Cancel button was pressed.</summary>
		Cancel,

		/// <summary>Yes button was pressed.</summary>
		Yes,

		/// <summary>No button was pressed.</summary>
		No
	}
}
