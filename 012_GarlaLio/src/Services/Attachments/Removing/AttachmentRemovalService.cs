/*
 * Deletes one attachment after two guards: read-only attachments are refused with an error box,
 * and the user confirms unless the call is silent. The attachment data service deletes the record.
 * An AttachmentRemovedEvent carrying the same attachment is then published through the Prism event
 * aggregator.
 */
using Microsoft.Practices.Prism.Events;
using MinoTia;
using GarlaLio.Events.Attachments;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Data;

namespace GarlaLio.Services.Attachments.Removing
{
    public sealed class AttachmentRemovalService
    {
        private readonly IAttachmentDataService _attachmentDataService;
        private readonly IEventAggregator _eventAggregator;


        public AttachmentRemovalService(IAttachmentDataService attachmentDataService, IEventAggregator eventAggregator)
        {
            _attachmentDataService = attachmentDataService;
            _eventAggregator = eventAggregator;
        }


        /// <summary>
        /// Being async void, callers cannot await this method and get no result back.
        /// </summary>
        public async void RemoveAttachment(Attachment attachment, bool removeSilently = false)
        {
            // Checked before any confirmation, so even a silent removal of a read-only
            // attachment shows this error and deletes nothing.
            if (attachment.IsReadOnly)
            {
                SynMessageBox.Show($"The attachment \"{attachment.Filename}\" is associated to an older driver reporting period.", "Cannot Remove Attachment", SynMessageBoxButtons.Ok, SynMessageBoxIcons.Error);
                return;
            }

            // Starts as Yes so a silent call passes the check below without a prompt. The
            // confirmation dialog is given No as its default result.
            SynMessageBoxResult overrideResult = SynMessageBoxResult.Yes;
            if (!removeSilently)
            {
                overrideResult = SynMessageBox.Show($"Are you sure you want to permanently remove \"{attachment.Filename}\"?", "Remove Attachment", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question, SynMessageBoxResult.No);
            }
            if (overrideResult != SynMessageBoxResult.Yes)
            {
                return;
            }

            await _attachmentDataService.DeleteAttachment(attachment);
            // Published only after the awaited delete completes, so subscribers never hear of a
            // removal before it happened.
            _eventAggregator.GetEvent<AttachmentRemovedEvent>().Publish(attachment);
        }
    }
}
