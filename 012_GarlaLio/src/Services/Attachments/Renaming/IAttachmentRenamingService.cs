/*
 * Checks whether a file name is valid and renames an attachment of a document.
 */
using System;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Renaming
{
    public interface IAttachmentRenamingService
    {
        bool IsFilenameValid(string filename);

        void RenameAttachment(Guid documentId, Attachment attachment);
    }
}
