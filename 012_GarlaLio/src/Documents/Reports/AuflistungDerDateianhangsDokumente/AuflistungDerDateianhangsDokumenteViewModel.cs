/*
 * Drives the attachment listing page. Three row collections are shown as one list, and each
 * command hands the clicked row's entity to the matching attachment or document service.
 * Attachment events keep the rows in step, and they are subscribed together with the commands in
 * InitializeCommands, so both exist only once it runs. The add, remove and rename handlers work on
 * GmDocuments and ZmDocuments only; OiDocuments is left as it is. A new attachment row is inserted
 * right after the attachment rows already under its document row.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using GarlaLio.Commands;
using GarlaLio.Dms.Reports.DruckauswahlDms;
using GarlaLio.Events.Attachments;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Services.Attachments.Removing;
using GarlaLio.Services.Attachments.Renaming;
using GarlaLio.Services.Attachments.Saving;

namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente;

// ReSharper disable once InconsistentNaming
internal class AuflistungDerDateianhangsDokumenteViewModel : DruckauswahlDmsViewModel
{
    /// <summary>
    /// Field initializers run before the base constructor, so these services are already set when
    /// the base constructor calls InitializeCommands.
    /// </summary>
    private readonly IAttachmentOpeningService
        attachmentOpeningService = ServiceLocator.Current.GetInstance<IAttachmentOpeningService>();

    private readonly AttachmentRemovalService attachmentRemovalService =
        ServiceLocator.Current.GetInstance<AttachmentRemovalService>();

    private readonly IAttachmentRenamingService attachmentRenamingService =
        ServiceLocator.Current.GetInstance<IAttachmentRenamingService>();

    private readonly IAttachmentSavingService
        attachmentSavingService = ServiceLocator.Current.GetInstance<IAttachmentSavingService>();

    private readonly IDocumentOpeningService
        documentOpeningService = ServiceLocator.Current.GetInstance<IDocumentOpeningService>();

    private readonly IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

    /// <summary>
    /// Commands and event subscriptions exist only with the DMS module active; otherwise every
    /// command stays null. The base constructor already calls InitializeCommands (this override).
    /// </summary>
    public AuflistungDerDateianhangsDokumenteViewModel()
    {
    }

    public ICommand OpenAttachmentCommand { get; private set; }
    public ICommand OpenDocumentCommand { get; private set; }
    public ICommand RenameAttachmentCommand { get; private set; }
    public ICommand SaveAttachmentAsCommand { get; private set; }
    public ICommand DeleteAttachmentCommand { get; private set; }
    public ICommand PrintAttachmentCommand { get; private set; }

    /// <summary>
    /// The rows the page lists: the three areas Init fills, one after the other.
    /// </summary>
    public System.Windows.Data.CompositeCollection ItemsView => new System.Windows.Data.CompositeCollection
    {
        new System.Windows.Data.CollectionContainer { Collection = GmDocuments },
        new System.Windows.Data.CollectionContainer { Collection = ZmDocuments },
        new System.Windows.Data.CollectionContainer { Collection = OiDocuments }
    };

    private void RegisterEvents()
    {
        eventAggregator.GetEvent<AttachmentRemovedEvent>().Subscribe(OnAttachmentRemoved);
        eventAggregator.GetEvent<AttachmentAddedEvent>().Subscribe(OnAttachmentAdded);
        eventAggregator.GetEvent<AttachmentRenamedEvent>().Subscribe(OnAttachmentRenamed);
    }

    protected override void InitializeCommands()
    {
        base.InitializeCommands();
        RegisterEvents();

        // Each command takes the row as its parameter. OpenDocument takes a document row, so group
        // and header rows, which derive from DefaultElementViewModel, can be passed too.
        OpenAttachmentCommand = new DelegateCommand<AttachmentViewModel>(OpenAttachment);
        OpenDocumentCommand = new DelegateCommand<DefaultElementViewModel>(OpenDocument);
        RenameAttachmentCommand = new DelegateCommand<AttachmentViewModel>(RenameAttachment);
        SaveAttachmentAsCommand = new DelegateCommand<AttachmentViewModel>(SaveAttachmentAs);
        DeleteAttachmentCommand = new DelegateCommand<AttachmentViewModel>(DeleteAttachment);
        PrintAttachmentCommand = new DelegateCommand<AttachmentViewModel>(PrintAttachment);
    }

    private void OpenAttachment(AttachmentViewModel attachment)
    {
        // For an attachment with no document, DocumentId is Guid.Empty and the service receives
        // that value.
        attachmentOpeningService.OpenAttachment(attachment.DocumentId, attachment.Entity);
    }

    private void OpenDocument(DefaultElementViewModel defaultElement)
    {
        documentOpeningService.OpenDocument(defaultElement.WpDocument);
    }

    private void RenameAttachment(AttachmentViewModel attachment)
    {
        attachmentRenamingService.RenameAttachment(attachment.DocumentId, attachment.Entity);
    }

    private void SaveAttachmentAs(AttachmentViewModel attachment)
    {
        attachmentSavingService.SaveAttachmentAs(attachment.Entity);
    }

    private void DeleteAttachment(AttachmentViewModel attachment)
    {
        attachmentRemovalService.RemoveAttachment(attachment.Entity);
    }

    private void PrintAttachment(AttachmentViewModel attachment)
    {
        // Prints just this attachment, wrapped in a one-item list, on the printer that
        // PrintSignatures reports as selected.
        attachmentPrintingService.PrintAttachments(new System.Collections.Generic.List<Models.Entities.Attachment>{attachment.Entity}, Documents.Helpers.PrintSignatures.GetSelectedPrinter());
    }

    private void OnAttachmentRenamed(Models.Entities.Attachment attachment)
    {
        // An attachment may be listed in both collections, so every matching row gets the new
        // name; ToList collects the matches before the updates run.
        GmDocuments.Concat(ZmDocuments).OfType<AttachmentViewModel>().Where(x => x.Id == attachment.Id).ToList().ForEach(x => x.OnFilenameChanged(attachment.Filename));
    }

    private void OnAttachmentAdded(Models.Entities.Attachment attachment)
    {
        // Each call inserts a row only if that collection holds the attachment's document row.
        AddAttachment(GmDocuments, attachment);
        AddAttachment(ZmDocuments, attachment);
    }

    private void OnAttachmentRemoved(Models.Entities.Attachment attachment)
    {
        // Removes at most one matching row from each collection.
        RemoveAttachment(GmDocuments, attachment);
        RemoveAttachment(ZmDocuments, attachment);
    }

    private void RemoveAttachment(ObservableCollection<object> collection, Models.Entities.Attachment attachment)
    {
        var vm = collection.OfType<AttachmentViewModel>().FirstOrDefault(x => x.Id == attachment.Id);
        if (vm is not null)
        {
            collection.Remove(vm);
        }
    }

    private void AddAttachment(ObservableCollection<object> collection, Models.Entities.Attachment attachment)
    {
        // An attachment whose document is not listed in this collection is ignored without error.
        var wpdv = collection.OfType<DefaultElementViewModel>().Any(x => x.WpDocument is not null && x.WpDocument.Id == attachment.WpDocumentId);
        if (!wpdv)
        {
            return;
        }

        // Null here would mean no matching document row, and the exception stops the insert in
        // that case.
        var index = GetAttachmentInsertIndex(collection, attachment.WpDocumentId);
        if (!index.HasValue)
        {
            throw new Exception("Failed to determine the new attachment index in the collection");
        }

        var avm = new AttachmentViewModel(attachment);
        collection.Insert(index.Value, avm);
    }

    private int? GetAttachmentInsertIndex(ObservableCollection<object> collection, Guid? wpDocumentId)
    {
        // Returns null when no document row has this id. Otherwise it starts just after that row
        // and steps over the attachment rows that follow, stopping at the first row that is not an
        // attachment. Example: for rows [doc A, a1, a2, doc B] and A's id, it starts at 1, steps
        // to 2 and 3, breaks at doc B and returns 3, so the new row goes after a2.
        var v = collection.OfType<DefaultElementViewModel>().FirstOrDefault(x => x.WpDocument is not null && x.WpDocument.Id == wpDocumentId);
        if (v is null)
        {
            return null;
        }

        var index = collection.IndexOf(v) + 1;
        for (var i = index; i < collection.Count; i++)
        {
            var obj = collection[i];
            if (obj is not AttachmentViewModel)
            {
                break;
            }

            ++index;
        }

        return index;
    }

    protected override object GetAttachmentViewModel(Models.Entities.Attachment attachment)
    {
        // Overrides the base row factory so that attachment rows are AttachmentViewModel
        // instances, the type the rename, add and remove handlers look for.
        return new AttachmentViewModel(attachment);
    }
}
