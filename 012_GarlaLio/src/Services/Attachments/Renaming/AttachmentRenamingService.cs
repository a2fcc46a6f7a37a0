using System;
using System.IO;
using System.Linq;
using LinqToDB;
using Microsoft.Practices.Prism.Events;
using MinoTia;
using GarlaLio.Events.Attachments;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Attachments.Renaming
{
    /// <summary>
    /// Asks for the new display name of an attachment, stores it in dbo.Attachments and announces
    /// it with AttachmentRenamedEvent.
    /// </summary>
    public class AttachmentRenamingService : IAttachmentRenamingService
    {
        private readonly IEventAggregator _eventAggregator;

        public AttachmentRenamingService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>A name is valid when it is not blank and holds no character a file name may not.</summary>
        public bool IsFilenameValid(string filename)
        {
            // Null, empty and whitespace-only names fail, as does any character from
            // Path.GetInvalidFileNameChars.
            return !string.IsNullOrWhiteSpace(filename) && filename.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public void RenameAttachment(Guid documentId, Attachment attachment)
        {
            // A null attachment does nothing: no dialog, no update, no event.
            if (attachment == null)
                return;

            var inputBox = new SynInputBox("Anhang umbenennen", "Neuer Name:", attachment.Filename);
            // ShowDialog returns bool?; only an explicit true continues, so cancel or close keeps
            // the old name.
            if (inputBox.ShowDialog() != true)
                return;

            // The name is trimmed before the check, so " a.pdf " is stored as "a.pdf"; null text
            // stays null and fails validation.
            string newName = inputBox.InputBoxText?.Trim();
            if (!IsFilenameValid(newName))
            {
                SynMessageBox.Show("Der Name ist kein gültiger Dateiname.", "Anhang umbenennen", System.Windows.MessageBoxButton.OK, SynMessageBoxIcons.Warning);
                return;
            }

            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Matching both the attachment id and the document id means only that document's
                // attachment row can change.
                db.GetTable<Attachment>().Where(a => a.Id == attachment.Id && a.WpDocumentId == documentId)
                    .Set(a => a.Filename, newName)
                    .Set(a => a.UpdatedOn, DateTime.Now)
                    .Update();
            }

            // The in-memory object is changed after the database write, so subscribers to the
            // event see the new name.
            attachment.Filename = newName;
            _eventAggregator.GetEvent<AttachmentRenamedEvent>().Publish(attachment);
        }
    }
}
