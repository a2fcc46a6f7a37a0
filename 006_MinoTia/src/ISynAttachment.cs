using System;


namespace MinoTia
{
	/// <summary>
	/// Represents an attachment that can be added to and removed from a containing object.
	/// </summary>
	public interface ISynAttachment
	{
		/// <summary>
		/// Gets the unique ID value associated with this attachment.
		/// </summary>
		Guid AttachmentId { get; }

		/// <summary>
		/// Gets or sets whether the attachment is read-only.
		/// </summary>
		bool IsReadOnly { get; set; }

		/// <summary>
		/// Gets or sets whether the attachment is visible to the user.
		/// </summary>
		bool IsVisible { get; set; }

		/// <summary>
		/// Gets or sets whether the attachment is stored as filestream BLOBs inside the database.
		/// </summary>
		bool IsFilestream { get; set; }
	}
}
