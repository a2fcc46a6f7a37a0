/*
 * Asynchronous attachment storage contract: add or replace an attachment on a WpDocument from a
 * file path, update one from a file and its last write time, delete one, or copy one out to a
 * target file path.
 */
using System;
using System.Threading.Tasks;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Data
{
    public interface IAttachmentDataService
    {
        Task AddAttachment(WpDocument document, Attachment attachment, string filePath);

        Task ReplaceAttachment(WpDocument document, Attachment newAttachment, Attachment existingAttachment, string filePath);

        Task UpdateAttachment(Attachment attachment, string filePath, DateTime lastWriteTime);

        Task DeleteAttachment(Attachment attachment);

        Task CopyAttachmentIntoFileSystem(Attachment attachment, string targetFilePath);
    }
}
