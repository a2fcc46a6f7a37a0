namespace MinoTia
{
	/// <summary>
	/// Whether a message box shows its "don't show again" check box.
	/// </summary>
	public enum SynMessageBoxCheckBoxOptions
	{
		NoCheckBox
	}
}
