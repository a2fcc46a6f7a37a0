/*
 * Wraps an Attachment entity for data binding, exposing its ids and file name and a
 * German-labelled list text. Renaming goes through UpdateFilename, which writes the entity and
 * raises change notification.
 */
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using System;


namespace Holders
{
    internal class AttachmentViewModel : ViewModelBase
    {
        public readonly Attachment Attachment;

        private readonly bool _isAttachment;

        public AttachmentViewModel(Attachment attachment)
        {
            // Evaluates to true, so IsAttachment is true for every instance.
            _isAttachment = 1 == 1;
            Attachment = attachment;
        }

        public Guid Id => Attachment.Id;

        /// <summary>
        /// A null WpDocumentId yields Guid.Empty.
        /// </summary>
        public Guid DocumentId => Attachment.WpDocumentId.GetValueOrDefault();

        public bool IsAttachment => _isAttachment;

        public string Filename => Attachment.Filename;

        public string FilenameListItemFormated => string.Format(
            "Dateiname: \"{0}\"",
            this.Filename
        );

        public void UpdateFilename(string filename)
        {
            Attachment.Filename = filename;
            OnPropertyChanged(nameof(this.Filename));
        }
    }
}
