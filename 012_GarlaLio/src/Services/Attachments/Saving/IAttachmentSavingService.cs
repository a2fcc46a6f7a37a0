/*
 * Saves a single attachment, or a list of them, through a save-as operation.
 */
using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Saving
{
    public interface IAttachmentSavingService
    {
        void SaveAttachmentsAs(List<Attachment> attachments);

        void SaveAttachmentAs(Attachment attachment);
    }
}
