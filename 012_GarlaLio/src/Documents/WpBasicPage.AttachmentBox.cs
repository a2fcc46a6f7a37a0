using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MinoTia;
using GarlaLio.Extensions;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Windows;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        // from WpBasicPage.SignatureAndAttachments.cs
        protected void BindAttachmentBox()
        {
            Logger.Info("TOP");

            SynAttachmentBox attachmentBox = this.FindLogicalChildren<SynAttachmentBox>().FirstOrDefault();

            if (attachmentBox != null)
            {
                FillAttachmentBox(attachmentBox);

                if (WpSingleton.Instance.IsMandantReadonly)
                {
                    // In read-only mode the box is left with its existing visibility instead of
                    // being shown.
                    SetAttachmentBoxAttachmentsReadOnly(attachmentBox, null, false);
                }
                else
                {
                    attachmentBox.Visibility = Visibility.Visible;
                }

                attachmentBox.OpenTagWindowClicked += AttachmentBox_OpenTagWindowClicked;
                attachmentBox.OpenAttachmentWindowClicked += AttachmentBox_OpenAttachmentWindowClicked;
                attachmentBox.OpenAttachmentReportClicked += AttachmentBox_OpenAttachmentReportClicked;
                attachmentBox.AttachmentActionChanged += AttachmentBox_AttachmentActionChanged;
                attachmentBox.FilesDropped += AddDroppedFiles;
                attachmentBox.AttachmentMoved += MoveAttachment;
                attachmentBox.AttachmentsRemoved += RemoveAttachments;
            }

            Logger.Info("END");
        }

        // from WpBasicPage.SignatureAndAttachments.cs
        private void AttachmentBox_OpenAttachmentReportClicked(object sender, EventArgs e)
        {
            IDocumentOpeningService attachmentOpeningService = App.Container.GetInstance<IDocumentOpeningService>();
            // The attachment list page is opened by its stored class name, through the page registry.
            attachmentOpeningService.OpenDocument("GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente.AuflistungDerDateianhangsDokumente");
        }

        // from WpBasicPage.SignatureAndAttachments.cs
        private void AttachmentBox_OpenAttachmentWindowClicked(object sender, EventArgs e)
        {
            AttachmentWindow attachmentWindow = new AttachmentWindow();
            var attachmentBox = attachmentWindow.FindLogicalChildren<SynAttachmentBox>().FirstOrDefault();

            if (attachmentBox == null)
            {
                return;
            }

            FillAttachmentBox(attachmentBox);
            SetAttachmentBoxAttachmentsReadOnly(attachmentBox, null, true);
            attachmentBox.ShowAddAttachmentButton = false;

            if (DocumentContext.Current.IsInReadOnlyModeFromCreatedBy)
            {
                attachmentBox.EnableDragAndDrop = true;
            }

            attachmentBox.AttachmentActionChanged += AttachmentBox_AttachmentActionChanged;
            attachmentBox.FilesDropped += AddDroppedFiles;
            attachmentBox.AttachmentMoved += MoveAttachment;
            attachmentBox.AttachmentsRemoved += RemoveAttachments;

            // The dialog is modal, so the handlers above are attached before it opens; drops,
            // moves and removals made while it is open reach them.
            bool? result = attachmentWindow.ShowDialog();
            attachmentBox.AttachmentListBox.SelectedItem = null;
        }

        /// <summary>
        /// Lists the document's attachments in the box, in their stored order: the order
        /// MoveAttachment's indexes refer to.
        /// </summary>
        private void FillAttachmentBox(SynAttachmentBox attachmentBox)
        {
            foreach (var attachment in WpDocument?.Attachments ?? Enumerable.Empty<Models.Entities.Attachment>())
            {
                attachmentBox.AttachmentList.Items.Add(attachment);
            }
        }

        /// <summary>
        /// Sets IsReadOnly of the given attachments of the box; with none given, of every attachment the box lists.
        /// </summary>
        private static void SetAttachmentBoxAttachmentsReadOnly(SynAttachmentBox attachmentBox, IEnumerable<ISynAttachment> attachments, bool isReadOnly)
        {
            foreach (ISynAttachment attachment in (attachments ?? attachmentBox.AttachmentList.Items.OfType<ISynAttachment>()).ToList())
            {
                attachment.IsReadOnly = isReadOnly;
            }
        }
    }
}
