/*
 * Opens an attachment asynchronously for a document id, with an optional page that defaults to
 * null.
 */
using System;
using System.Threading.Tasks;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Opening
{
    public interface IAttachmentOpeningService
    {
        Task OpenAttachment(Guid wpDocumentId, Attachment attachment, WpBasicPage page = null);
    }
}
