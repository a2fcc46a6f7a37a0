using System.Linq;


namespace MinoTia
{
	/// <summary>
	/// The possible attachment-related actions the user can take.
	/// </summary>
	public enum AttachmentAction
	{
		/// <summary>
		/// The action performed has not been specified.
		/// </summary>
		Undefined,

		/// <summary>
		/// The attachment has been removed from the containing object.
		/// </summary>
		Remove,

		/// <summary>
		/// The attachment has been added to the containing object.
		/// </summary>
		Add,

		/// <summary>
		/// The attachment has been renamed.
		/// </summary>
		Rename,

		/// <summary>
		/// The attachment has been cloned.
		/// </summary>
		Clone,

		/// <summary>
		/// The attachment has been opened.
		/// </summary>
		Open,

		/// <summary>
		/// The attachment has been saved to disk.
		/// </summary>
		SaveAs,

		/// <summary>
		/// The attachment has been printed.
		/// </summary>
		Print,

		AttachmentNameChanged,

		DoubleClicked,

		SaveAttachmentAsRequested,

		PrintAttachmentRequested,

		SelectionChanged,

		DataLoaded
	}
}
