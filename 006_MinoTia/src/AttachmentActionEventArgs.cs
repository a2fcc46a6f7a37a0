/*
 * Event data pairing an attachment action with its attachments; the constructor sets both, and
 * outside code can only read them.
 */
namespace MinoTia
{
    using System;
    using System.Collections;

    public class AttachmentActionEventArgs : EventArgs
    {
        public AttachmentActionEventArgs(AttachmentAction attachmentAction, IList attachments)
        {
            Attachments = attachments;
            AttachmentAction = attachmentAction;
        }

        /// <summary>
        /// Holds the caller's list reference as passed, with no null check or element type
        /// enforced.
        /// </summary>
        public IList Attachments { get; private set; }
        public AttachmentAction AttachmentAction { get; private set; }
    }
}
