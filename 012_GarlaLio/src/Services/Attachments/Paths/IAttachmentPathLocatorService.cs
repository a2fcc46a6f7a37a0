/*
 * Resolves a temporary file path per document and attachment name, and a document's temporary
 * attachments directory.
 */
using System;

namespace GarlaLio.Services.Attachments.Paths
{
    public interface IAttachmentPathLocatorService
    {
        string GetPathForTemporaryFile(Guid documentId, string attachmentFileName);

        string GetTemporaryAttachmentsDirectory(Guid wpDocumentId);
    }
}
