/*
 * Backs an attachments view: it exposes commands that open, rename, save, delete and print
 * attachment items, and keeps the Detail, DetailAcrossMultipleRecords and Children collections in
 * step with attachment events published on the event aggregator. RegisterPrintHandler wires
 * everything up: it runs the base setup, subscribes the added, removed and renamed handlers, then
 * assigns the commands. Each command passes its item's Attachment to a service taken from the
 * service locator. The event handlers find items by ArchiveId. New items are inserted right after
 * the block of attachment items that follows their document node.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using log4net;

using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Services.Attachments.Renaming;
using GarlaLio.Services.Attachments.Removing;
using GarlaLio.Services.Attachments.Saving;
using GarlaLio.Services.Attachments.Printing;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Models.Entities;
using GarlaLio.Events;
using GarlaLio.Events.Attachments;

using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;

using GalaSoft.MvvmLight.Command;

using MiteRio;

using MinoTia; // SynMessageBox



namespace Holders
{
    /// <summary>
    /// Items built through CreateAttachmentItem are CheckableAttachmentItem instances, which
    /// DeleteSelected relies on to find the checked entries.
    /// </summary>
    internal class AttachmentsViewModel : AttachmentPrintViewModel
    {
        #region Commands

        private ICommand openAttachmentCommand;
        private ICommand openDocumentCommand;
        private ICommand renameAttachmentCommand;
        private ICommand saveAttachmentAsCommand;
        private ICommand deleteAttachmentCommand;
        private ICommand printAttachmentCommand;
        private ICommand deleteSelectedCommand;

        public ICommand OpenAttachmentCommand { get => openAttachmentCommand; private set => openAttachmentCommand = value; }
        public ICommand OpenDocumentCommand { get => openDocumentCommand; private set => openDocumentCommand = value; }
        public ICommand RenameAttachmentCommand { get => renameAttachmentCommand; private set => renameAttachmentCommand = value; }
        public ICommand SaveAttachmentAsCommand { get => saveAttachmentAsCommand; private set => saveAttachmentAsCommand = value; }
        public ICommand DeleteAttachmentCommand { get => deleteAttachmentCommand; private set => deleteAttachmentCommand = value; }
        /// <summary>
        /// Overrides the base command property, so its setter stays protected, unlike the private
        /// setters of the other commands.
        /// </summary>
        public override ICommand PrintAttachmentCommand { get => printAttachmentCommand; protected set => printAttachmentCommand = value; }
        public ICommand DeleteSelectedCommand { get => deleteSelectedCommand; private set => deleteSelectedCommand = value; }

        #endregion Commands

        #region Services

        /// <summary>
        /// Each service is resolved from ServiceLocator.Current when the instance is constructed,
        /// so the locator must be configured before any instance is created.
        /// </summary>
        readonly IAttachmentOpeningService attachmentOpeningService
            = ServiceLocator.Current.GetInstance<IAttachmentOpeningService>();
        readonly AttachmentRemovalService attachmentRemovalService
            = ServiceLocator.Current.GetInstance<AttachmentRemovalService>();
        readonly IAttachmentRenamingService attachmentRenamingService
            = ServiceLocator.Current.GetInstance<IAttachmentRenamingService>();
        readonly IAttachmentSavingService attachmentSavingService
            = ServiceLocator.Current.GetInstance<IAttachmentSavingService>();
        readonly IDocumentOpeningService documentOpeningService
            = ServiceLocator.Current.GetInstance<IDocumentOpeningService>();
        protected readonly IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        #endregion Services

        #region Constructor

        /// <summary>
        /// RegisterPrintHandler is called here only when the designer reports design mode; outside
        /// design mode the constructor leaves every command unset until RegisterPrintHandler runs.
        /// </summary>
        public AttachmentsViewModel()
        {

            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                RegisterPrintHandler();
            }
        }
        #endregion Constructor

        /// <summary>
        /// The subscription tokens are held only in locals, and each call adds the three handlers
        /// again.
        /// </summary>
        private void SubscribeEvents()
        {
            var removedToken = eventAggregator.GetEvent<AttachmentRemovedEvent>().Subscribe(OnAttachmentRemoved);
            var addedToken = eventAggregator.GetEvent<AttachmentAddedEvent>().Subscribe(OnAttachmentAdded);
            var renamedToken = eventAggregator.GetEvent<AttachmentRenamedEvent>().Subscribe(OnAttachmentRenamed);
        }

        protected override void RegisterPrintHandler()
        {
            // Base setup runs first, then the event handlers are subscribed, and only then are the
            // commands assigned.
            base.RegisterPrintHandler();

            SubscribeEvents();

            OpenAttachmentCommand = new RelayCommand<AttachmentViewModel>(OpenAttachment);
            OpenDocumentCommand = new RelayCommand<DocumentNodeViewModel>(OpenDocument);
            RenameAttachmentCommand = new RelayCommand<AttachmentViewModel>(RenameAttachment);
            SaveAttachmentAsCommand = new RelayCommand<AttachmentViewModel>(SaveAttachmentAs);
            DeleteAttachmentCommand = new RelayCommand<AttachmentViewModel>(DeleteAttachment);
            PrintAttachmentCommand = new RelayCommand<AttachmentViewModel>(PrintAttachment);
            // DeleteSelected works on the checked items across the collections rather than on a
            // single item, so it takes no parameter.
            DeleteSelectedCommand = new RelayCommand(DeleteSelected);
        }

        private void OpenAttachment(AttachmentViewModel attachmentItem)
        {
            // The returned task is discarded, so the command returns before opening finishes.
            _ = attachmentOpeningService.OpenAttachmentAsync(attachmentItem.Filename, attachmentItem.Attachment, BasicPageHolder.BasicPage);
        }

        private void OpenDocument(DocumentNodeViewModel documentNode)
        {
            documentOpeningService.OpenDocument(documentNode.Attachment, BasicPageHolder.BasicPage);
        }

        private void RenameAttachment(AttachmentViewModel attachmentItem)
        {
            attachmentRenamingService.RenameAttachment(attachmentItem.Filename, attachmentItem.Attachment);
        }

        private void SaveAttachmentAs(AttachmentViewModel attachmentItem)
        {
            attachmentSavingService.SaveAttachmentAs(attachmentItem.Attachment);
        }

        private void DeleteAttachment(AttachmentViewModel attachmentItem)
        {
            // The removal service is asked to prompt, unlike DeleteSelected, which confirms once
            // for the whole batch.
            attachmentRemovalService.RemoveAttachment(attachmentItem.Attachment, true /* Yes, prompt before deleting*/);
        }

        private void PrintAttachment(AttachmentViewModel attachmentItem)
        {
            IAttachmentPrintingService printingService = attachmentPrintingService;

            // The printing service takes a list of attachments, so the single attachment is
            // wrapped in a one-element list.
            var attachments = new List<Attachment>();
            attachments.Add(attachmentItem.Attachment);

            // Printing goes to PrinterHolder.CurrentWpPrinter, and the task is discarded without
            // being awaited.
            _ = printingService.PrintAttachmentsAsync(attachments, PrinterHolder.CurrentWpPrinter);
        }

        private void DeleteSelected()
        {
            // A single confirmation covers the whole batch, with Yes as the default button; any
            // other answer returns before anything is removed.
            var result = SynMessageBox.Show(
                Resource.DeleteSelectedAttachmentsQuestion,
                Resource.DeleteSelectedAttachmentsTitle,
                SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question, SynMessageBoxResult.Yes);

            if (result != SynMessageBoxResult.Yes)
            {
                return;
            }

            // OfType skips entries that are not CheckableAttachmentItem, such as document nodes,
            // and the three sequences are concatenated so one loop covers every collection.
            var childItems = Children.OfType<CheckableAttachmentItem>();
            var detailItems = Detail.OfType<CheckableAttachmentItem>();
            var multipleRecordItems = DetailAcrossMultipleRecords.OfType<CheckableAttachmentItem>();
            var allItems = childItems
                .Concat(detailItems)
                .Concat(multipleRecordItems);

            foreach (var checkableItem in allItems)
            {
                if (checkableItem.IsChecked)
                {
                    // Prompting is off here because the user already confirmed the batch above.
                    attachmentRemovalService.RemoveAttachment(checkableItem.Attachment, false /* No, don't prompt before deleting*/);
                }
            }
        }

        #region Event Subscription Handlers

        private void OnAttachmentRenamed(Attachment attachment)
        {
            // All matching items in all three collections are updated, since the same archive
            // entry can appear in more than one collection. The matches are collected into a list
            // before any filename is changed.
            foreach (var attachmentItem in ((IEnumerable<object>)Detail)
                .Concat(DetailAcrossMultipleRecords)
                .Concat((IEnumerable<object>)Children)
                .OfType<AttachmentViewModel>()
                .Where(item => item.Attachment.ArchiveId == attachment.ArchiveId)
                .ToList())
            {
                attachmentItem.UpdateFilename(attachment.Filename);
            }
        }

        private void OnAttachmentAdded(Attachment attachment)
        {
            // An added attachment is placed only in Detail and DetailAcrossMultipleRecords, not in
            // Children.
            InsertAttachmentItem(Detail, attachment);
            InsertAttachmentItem(DetailAcrossMultipleRecords, attachment);
        }

        private void OnAttachmentRemoved(Attachment attachment)
        {
            // Removal covers all three collections, matching items by ArchiveId.
            RemoveAttachmentItem(Detail, attachment);
            RemoveAttachmentItem(DetailAcrossMultipleRecords, attachment);
            RemoveAttachmentItem(Children, attachment);
        }

        private void RemoveAttachmentItem(ObservableCollection<object> collection, Attachment attachment)
        {
            // Only the first item with a matching ArchiveId is removed from each collection; if
            // nothing matches, the collection is left unchanged.
            var attachmentItem = collection
                .OfType<AttachmentViewModel>()
                .FirstOrDefault(item
                    => item.Attachment.ArchiveId == attachment.ArchiveId);

            if (attachmentItem != null)
            {
                _ = collection.Remove(attachmentItem);
            }
        }

        private void InsertAttachmentItem(ObservableCollection<object> collection, Attachment attachment)
        {
            // An attachment is inserted only under a document node whose attachment ArchiveId
            // equals the new attachment's Id. Without such a node the method returns and nothing
            // is added.
            var hasDocument = collection.OfType<DocumentNodeViewModel>()
                .Any(node
                    => node.Attachment != null &&
                        node.Attachment.ArchiveId == attachment.Id);

            if (!hasDocument)
            {
                return;
            }

            var position
                = FindInsertPosition(collection, attachment.Id);
            if (!position.HasValue)
            {
                // The check above has already found a matching document node, so this exception
                // fires only if FindInsertPosition still finds none.
                throw new InvalidOperationException("No position was found for the attachment.");
            }
            // This builds a plain AttachmentViewModel directly, not through CreateAttachmentItem.
            var attachmentItem = new AttachmentViewModel(attachment);
            collection.Insert(position.Value, attachmentItem);
        }

        /// <summary>
        /// Returns the index just past the run of AttachmentViewModel items that follow the
        /// matching document node, or null if there is no such node.
        /// </summary>
        private int? FindInsertPosition(ObservableCollection<object> collection, Guid? archiveId)
        {
            var documentNode = collection
                .OfType<DocumentNodeViewModel>()
                .FirstOrDefault(node => node.Attachment.ArchiveId == archiveId);
            if (documentNode == null)
            {
                return null;
            }
            var documentIndex = collection.IndexOf(documentNode);

            // Example: with the document node at index 3, attachments at 4 and 5, and another node
            // at 6, position starts at 4, grows to 6 and stops at the node, so the new item goes
            // at 6. If the run reaches the end of the list, position equals Count and the item is
            // appended.
            var position = documentIndex + 1;
            for (var index = position; index < collection.Count; index++)
            {
                var item = collection[index];

                var attachmentItem = item as AttachmentViewModel;
                if (attachmentItem == null)
                {
                    // The first item that is not an attachment ends this document's block.
                    break;
                }

                position += 1;
            }
            return position;
        }

        #endregion Event Subscription Handlers

        /// <summary>
        /// Overrides the base factory so that the items it creates can be checked, which
        /// DeleteSelected depends on.
        /// </summary>
        protected override object CreateAttachmentItem(Attachment attachment)
        {
            return new CheckableAttachmentItem(attachment);
        }

    }
}
