/*
 * Immutable progress snapshot for an attachment load: FromProgress builds an unfinished value
 * checked to lie within 0 to 100, while Finished builds the completed value at 100.
 */
using System;

namespace GarlaLio.DataAccess.DataModels.Attachments
{
    public struct AttachmentLoadProgressInfo
    {
        public readonly double CurrentProgress;
        public readonly bool IsFinished;

        private AttachmentLoadProgressInfo(double currentProgress, bool isFinished)
        {
            this.CurrentProgress = currentProgress;
            this.IsFinished = isFinished;
        }


        public static AttachmentLoadProgressInfo FromProgress(double currentProgress)
        {
            // Both bounds are inclusive, so 0 and 100 pass and 100.5 throws; NaN fails both
            // comparisons and is accepted.
            if (currentProgress < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(currentProgress), currentProgress,
                    "The current progress couldn't be negative");
            }

            if (currentProgress > 100)
            {
                throw new ArgumentOutOfRangeException(nameof(currentProgress), currentProgress,
                    "Max value of progress is 100");
            }

            return new AttachmentLoadProgressInfo(currentProgress, false);
        }

        /// <summary>
        /// Only this factory sets IsFinished, so FromProgress(100) still reports unfinished.
        /// </summary>
        public static AttachmentLoadProgressInfo Finished()
        {
            return new AttachmentLoadProgressInfo(100, true);
        }
    }
}
