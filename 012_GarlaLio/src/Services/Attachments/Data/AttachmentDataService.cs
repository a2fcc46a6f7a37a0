using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LinqToDB;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Data
{
    /// <summary>
    /// Database side of the attachments: the row in dbo.Attachments and the file bytes in
    /// dbo.AttachmentsData (keyed by the attachment's id). Tag links go before their attachment,
    /// as in WpSoftDatabase.CascadingDelete.
    /// </summary>
    public class AttachmentDataService : IAttachmentDataService
    {
        private static WpSoftDatabase OpenDb() => new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

        public Task AddAttachment(WpDocument document, Attachment attachment, string filePath)
        {
            // The document lists it at once (on the caller's thread), as the page's duplicate check, limit and moves read it.
            document.Attachments.Add(attachment);
            return Task.Run(() =>
            {
                using (var db = OpenDb())
                {
                    attachment.WpDocumentId = document.Id;
                    attachment.Position = db.GetTable<Attachment>().Count(a => a.WpDocumentId == document.Id);
                    attachment.CreatedOn = attachment.UpdatedOn = DateTime.Now;
                    // TempFilename is a NotNull column; the local copy is only made when the attachment is opened.
                    attachment.TempFilename ??= string.Empty;
                    db.Insert(attachment);
                    db.Insert(new AttachmentsData { Id = attachment.Id, Data = File.ReadAllBytes(filePath) });
                }
            });
        }

        public async Task ReplaceAttachment(WpDocument document, Attachment newAttachment, Attachment existingAttachment, string filePath)
        {
            await DeleteAttachment(existingAttachment);
            document.Attachments.Remove(existingAttachment);
            await AddAttachment(document, newAttachment, filePath);
        }

        public Task UpdateAttachment(Attachment attachment, string filePath, DateTime lastWriteTime)
        {
            return Task.Run(() =>
            {
                using (var db = OpenDb())
                {
                    var data = File.ReadAllBytes(filePath);
                    db.GetTable<AttachmentsData>().Where(d => d.Id == attachment.Id).Set(d => d.Data, data).Update();
                    attachment.UpdatedOn = lastWriteTime;
                    attachment.FileTimeStamp = lastWriteTime;
                    attachment.FileSize = data.LongLength;
                    db.Update(attachment);
                }
            });
        }

        public Task DeleteAttachment(Attachment attachment)
        {
            return Task.Run(() =>
            {
                using (var db = OpenDb())
                {
                    db.GetTable<Tag2Attachment>().Where(t => t.AttachmentId == attachment.Id).Delete();
                    db.GetTable<AttachmentsData>().Where(d => d.Id == attachment.Id).Delete();
                    db.GetTable<Attachment>().Where(a => a.Id == attachment.Id).Delete();
                }
            });
        }

        public Task CopyAttachmentIntoFileSystem(Attachment attachment, string targetFilePath)
        {
            return Task.Run(() =>
            {
                using (var db = OpenDb())
                {
                    var data = db.GetTable<AttachmentsData>().Where(d => d.Id == attachment.Id).Select(d => d.Data).FirstOrDefault()
                               ?? attachment.FileContent;
                    // Saving several attachments writes into a subfolder of the chosen folder (SaveAttachmentsAs).
                    Directory.CreateDirectory(Path.GetDirectoryName(targetFilePath));
                    File.WriteAllBytes(targetFilePath, data ?? new byte[0]);
                }
            });
        }
    }
}
