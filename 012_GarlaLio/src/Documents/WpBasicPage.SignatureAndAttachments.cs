/*
 * Connects the page to its signature control, its sign-off record and its attachment box. The
 * first signature control in the logical tree gets the page's document entity, and its
 * CanBeFinished changes raise the page-state event. LoadWpFormalfeld finds or creates the sign-off
 * record, and any edit to that record marks the page dirty. The attachment handlers reorder and
 * query the document's Attachments collection, each call using its own short-lived WpSoftDatabase
 * context. Adds, removals and box actions go to attachmentActionManager, which receives the
 * enclosing WpBasicPage when this page is nested inside one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Extensions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Actions;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Windows;
using GarlaLio.Windows.TagWindow;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, INotifyPropertyChanged, IDisposable, IHasEventAggregator
    {
        private void SubscribeToDocumentSignature()
        {
            Logger.Info("TOP");
            // Only the first WpDocumentSignature found among the logical children is wired up; any
            // further ones get no entity and no handler.
            WpDocumentSignature wpDocumentSignature = this.FindLogicalChildren<WpDocumentSignature>().FirstOrDefault();

            if (wpDocumentSignature != null)
            {
                // The entity is the page's document, taken only when the document is already
                // loaded; otherwise the signature control receives null.
                if (DocumentEntity == null && WpDocument != null)
                {
                    DocumentEntity = WpDocument;
                }

                if (DocumentEntity != null)
                {
                    this.DocumentEntity.EntityStateChanged += WpBasicPage_EntityStateChanged;
                }

                wpDocumentSignature.DocumentEntity = this.DocumentEntity;
                wpDocumentSignature.PropertyChanged += wpDocumentSignature_PropertyChanged;

            }
            Logger.Info("END");
        }

        /// <summary>
        /// The page's sign-off: the stored WpFormalfeld of its document and context, or a new one
        /// that the page's save inserts once it is edited. The page's signature acts on it through
        /// the page (unless the page gives its signature a data context of its own); its edits mark
        /// the page dirty, which saves it.
        /// </summary>
        public void LoadWpFormalfeld()
        {
            WpDocument document = this.WpDocument;
            using (WpSoftDatabase context = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // The record must match both the document's Id and this page's ContextId; if
                // several match, the first one the query returns is used.
                WpFormalfeld = context.WpFormalfelders.FirstOrDefault(x => x.WpDocumentId == document.Id && x.ContextId == ContextId);
            }

            if (WpFormalfeld == null)
            {
                // The new record carries the same document Id and ContextId it was searched by,
                // plus the document's JahresabschlussId.
                WpFormalfeld = WpFormalfeld.CreateInstance();
                WpFormalfeld.Id = Guid.NewGuid();
                WpFormalfeld.WpDocumentId = document.Id;
                WpFormalfeld.ContextId = ContextId;
                WpFormalfeld.JahresabschlussId = document.JahresabschlussId;
                WpFormalfeld.EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.New;
                WpFormalfeld.IsTrackingEnabled = true;
            }

            WpDocumentSignature wpDocumentSignature = this.FindLogicalChildren<WpDocumentSignature>().FirstOrDefault();
            // ReadLocalValue returns UnsetValue only when no local DataContext is set, so a data
            // context set directly on the control is kept; one merely inherited from the page does
            // not count as local.
            if (wpDocumentSignature != null && wpDocumentSignature.ReadLocalValue(DataContextProperty) == DependencyProperty.UnsetValue)
            {
                wpDocumentSignature.DataContext = this;
            }

            // The handler is attached to whichever record ends up in WpFormalfeld, whether it was
            // found or newly created.
            WpFormalfeld.PropertyChanged += WpFormalfeld_PropertyChanged;
        }

        private void WpFormalfeld_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // isFormalfeldEdited marks that the sign-off record itself changed, separately from
            // the general IsPageDirty flag.
            isFormalfeldEdited = true;
            IsPageDirty = true;
        }

        private void wpDocumentSignature_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CanBeFinished (the one property the signature control announces) affects the
            // page state, so other property changes are ignored.
            if (e.PropertyName == nameof(WpDocumentSignature.CanBeFinished))
            {
                RaisePageStateChanged();
            }
        }

        private void AttachmentBox_OpenTagWindowClicked(object sender, AttachmentActionEventArgs e)
        {
            if (e != null)
            {
                if (e.Attachments != null)
                {
                    // Only the first attachment in the event's list is opened in the tag window,
                    // so the list is expected to hold at least one item.
                    Attachment attachment = e.Attachments[0] as Attachment;
                    TagWindow tagWindow = new TagWindow(attachment);
                    bool? isTagOpened = tagWindow.ShowDialog();
                }
            }
        }

        private void MoveAttachment(SynAttachmentBox attachmentBox, int oldIndex, int newIndex)
        {
            Attachment movedAttachment = attachmentBox.AttachmentListBox.Items[oldIndex] as Attachment;
            Attachment targetAttachment = attachmentBox.AttachmentListBox.Items[newIndex] as Attachment;
            // The list box indices are turned back into attachments and then into positions in
            // WpDocument.Attachments, so the move acts on the collection even if the box shows its
            // items in another order.
            int oldPosition = WpDocument.Attachments.IndexOf(movedAttachment);
            int newPosition = WpDocument.Attachments.IndexOf(targetAttachment);
            WpDocument.Attachments.Move(oldPosition, newPosition);

            using (WpSoftDatabase context = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Every attachment is renumbered from zero in its new order; for example, moving
                // the third of three to the front gives it Position 0 and the other two Positions
                // 1 and 2. Each one is attached to this context so that SaveChanges writes the new
                // positions.
                int sortIndex = 0;
                foreach (Attachment attachment in WpDocument.Attachments)
                {
                    attachment.Position = sortIndex;
                    context.Attach(attachment);
                    sortIndex += 1;
                }

                context.SaveChanges();
            }
        }

        private void AddDroppedFiles(SynAttachmentBox attachmentBox, List<string> filesList)
        {
            // A nested page hands the outer WpBasicPage to the manager; a page that is not nested
            // passes itself.
            WpBasicPage page = this.TryFindParent<WpBasicPage>() ?? this;

            attachmentActionManager.OnNewAttachmentCandidatesReceived(page, attachmentBox, filesList, string.Empty);
        }

        private void RemoveAttachments(SynAttachmentBox attachmentBox, IList<ISynAttachment> removedAttachments)
        {
            foreach (ISynAttachment removedAttachment in removedAttachments)
            {
                Attachment attachment = removedAttachment as Attachment;
                // The manager is called even when the item is not an Attachment, and then receives
                // null. Only real Attachments go on to CheckForRemovedAttachment.
                attachmentActionManager.OnRemoveAttachment(this, attachment);

                if (attachment != null)
                {
                    CheckForRemovedAttachment(attachment.Id, attachment.ContextId);
                }
            }
        }

        protected virtual void AttachmentBox_AttachmentActionChanged(object sender, AttachmentActionEventArgs e)
        {
            WpBasicPage page = this.TryFindParent<WpBasicPage>() ?? this;

            // The returned task is not awaited, so the handler returns before the action
            // completes.
            Task task = attachmentActionManager.OnAttachmentActionChanged(page, e);
        }

        /// <summary>
        /// Does nothing here; derived pages override it to react to a removed attachment's Id and
        /// ContextId.
        /// </summary>
        protected virtual void CheckForRemovedAttachment(Guid attachmentId, string contextId)
        {
        }

        protected bool AreThereAttachmentsForContextId2(string contextId2)
        {
            // Guid.Empty means no attachment is excluded from the check.
            return AreThereAttachmentsForContextId2(contextId2, Guid.Empty);
        }

        protected bool AreThereAttachmentsForContextId2(string contextId2, Guid except)
        {
            using (WpSoftDatabase context = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                WpBasicPage page = this.TryFindParent<WpBasicPage>() ?? this;

                // The page's document is attached to this fresh context before its Attachments are
                // read.
                context.Attach(page.WpDocument);
                List<Attachment> attachments = ((IEnumerable<Attachment>)page.WpDocument.Attachments)
                    .Where(attachment => attachment.ContextId2 == contextId2)
                    .ToList();

                if (attachments.Count == 0)
                {
                    return false;
                }

                if (Guid.Empty.Equals(except))
                {
                    return true;
                }

                // When an Id is excluded, the result is true only if some other matching
                // attachment remains; if the only match is the excluded one, it is false.
                return attachments.Any(attachment => attachment.Id != except);
            }
        }

    }
}
