/*
 * Immutable progress snapshot for an attachment load. FromProgress builds an unfinished value,
 * checked to lie within 0 to 100. Finished builds 100 with IsFinished set.
 */
using System;

namespace GarlaLio.Models.Attachments
{
	public struct AttachmentLoadProgressInfo
	{
		public readonly double CurrentProgress;
		public readonly bool IsFinished;

		/// <summary>
		/// Private, so only the two factories set fields, though
		/// default(AttachmentLoadProgressInfo) still yields 0 and false.
		/// </summary>
		private AttachmentLoadProgressInfo(double currentProgress, bool isFinished)
		{
			CurrentProgress = currentProgress;
			IsFinished = isFinished;
		}

		public static AttachmentLoadProgressInfo FromProgress(double currentProgress)
		{
			if (currentProgress < 0)
				throw new ArgumentOutOfRangeException(nameof(currentProgress), currentProgress, "Must be greater or equal than 0.");
			// Bounds are inclusive, so FromProgress(100) is accepted yet still reports IsFinished
			// false.
			if (currentProgress > 100)
				throw new ArgumentOutOfRangeException(nameof(currentProgress), currentProgress, "Must be less or equal to 100.");
			return new AttachmentLoadProgressInfo(currentProgress, false);
		}

		public static AttachmentLoadProgressInfo Finished()
		{
			return new AttachmentLoadProgressInfo(100, true);
		}
	}
}
