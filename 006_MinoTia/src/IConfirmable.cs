namespace MinoTia
{
	/// <summary>
	/// Defines a user interface component that supports having a value confirmed.
	/// </summary>
	public interface IConfirmable
	{
		/// <summary>
		/// Gets or sets whether a value entered in this element needs confirmation.
		/// </summary>
		bool NeedsConfirmation { get; set; }
	}
}
