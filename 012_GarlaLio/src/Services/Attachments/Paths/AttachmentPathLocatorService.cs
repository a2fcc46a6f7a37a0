/*
 * Builds per-document temporary paths under the system temp folder, creating the fixed subfolders
 * and the document's folder when they are missing.
 */
using System;
using System.IO;

namespace GarlaLio.Services.Attachments.Paths
{
    public sealed class AttachmentPathLocatorService : IAttachmentPathLocatorService
    {
        public string GetTemporaryAttachmentsDirectory(Guid wpDocumentId)
        {
            var tempPath = Path.Combine(Path.GetTempPath(), "Cyterix", "Attachments");
            if (!Directory.Exists(tempPath))
                Directory.CreateDirectory(tempPath);
            var documentFolder = Path.Combine(tempPath, wpDocumentId.ToString());
            if (!Directory.Exists(documentFolder))
                Directory.CreateDirectory(documentFolder);
            return documentFolder;
        }

        /// <summary>
        /// For example, document id d and "a.docx" give &lt;temp&gt;/…/Attachments/d/a.docx, and
        /// the folders are created as a side effect.
        /// </summary>
        public string GetPathForTemporaryFile(Guid documentId, string attachmentFileName) =>
            Path.Combine(GetTemporaryAttachmentsDirectory(documentId), attachmentFileName);
    }
}
