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
		No,

		/// <summary>No result (a button that closes nothing).</summary>
		None,

		/// <summary>Abort button was pressed.</summary>
		Abort,

		/// <summary>The window was closed.</summary>
		Close,

		/// <summary>The third of three answers was chosen.</summary>
		Three,

		/// <summary>No answer is known yet.</summary>
		Unknown,

		/// <summary>Same as OK.</summary>
		Ok = OK,

		/// <summary>Same as Yes.</summary>
		YES = Yes,

		/// <summary>Same as Yes.</summary>
		Ja = Yes,

		/// <summary>Same as Yes.</summary>
		YesChoosen = Yes,

		/// <summary>Same as No.</summary>
		NO = No,

		/// <summary>Same as Close.</summary>
		Closed = Close,

		/// <summary>Same as Unknown.</summary>
		NoAnswer = Unknown
	}
}
