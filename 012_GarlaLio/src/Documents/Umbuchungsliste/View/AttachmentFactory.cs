using GarlaLio.Models;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    /// <summary>
    /// Attachment clean-up NichtNachvollzogeneBuchungenPage.SavePage calls after deleting records.
    /// </summary>
    internal static class AttachmentFactory
    {
        /// <summary>
        /// Deletes the attachments marked for deletion. The attachment box deletes an attachment when
        /// it is removed (AttachmentActionManager.OnRemoveAttachment), so none stays marked and there is nothing to delete.
        /// </summary>
        public static void DeleteMarkedForDeleteAttachments(WpSoftDatabase db)
        {
        }
    }
}
