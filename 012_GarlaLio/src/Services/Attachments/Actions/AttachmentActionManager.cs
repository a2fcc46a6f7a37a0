/*
 * Routes attachment events from a page to services that create, remove, rename, open, save and
 * print attachments. New file candidates are added to the page's document, then the stored record
 * is read back from the database and handed to the attachment box. Action events are dispatched by
 * kind: four kinds reach a handler, selection changes and data loads do nothing, and any other
 * kind is logged as an error. Each handler keeps only the Attachment items of the selection;
 * renaming and opening act on the first of these alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments;
using GarlaLio.Services.Attachments.Creating;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Services.Attachments.Printing;
using GarlaLio.Services.Attachments.Removing;
using GarlaLio.Services.Attachments.Renaming;
using GarlaLio.Services.Attachments.Saving;

namespace GarlaLio.Services.Attachments.Actions;

public class AttachmentActionManager
{
    /// <summary>
    /// Each service is kept for the manager's lifetime; creation and removal are taken as concrete
    /// classes, the other four by interface.
    /// </summary>
    public AttachmentActionManager(IAttachmentPrintingService attachmentPrintingService,
        AttachmentCreationService attachmentCreationService, AttachmentRemovalService attachmentRemovalService,
        IAttachmentOpeningService attachmentOpeningService, IAttachmentSavingService attachmentSavingService,
        IAttachmentRenamingService attachmentRenamingService)
    {
        _attachmentPrintingService = attachmentPrintingService;
        _attachmentCreationService = attachmentCreationService;
        _attachmentRemovalService = attachmentRemovalService;
        _attachmentOpeningService = attachmentOpeningService;
        _attachmentSavingService = attachmentSavingService;
        _attachmentRenamingService = attachmentRenamingService;
    }

    /// <summary>
    /// The logger is named after the declaring type, AttachmentActionManager, and is shared by all
    /// instances.
    /// </summary>
    private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
    private readonly IAttachmentPrintingService _attachmentPrintingService;
    private readonly AttachmentCreationService _attachmentCreationService;
    private readonly AttachmentRemovalService _attachmentRemovalService;
    private readonly IAttachmentOpeningService _attachmentOpeningService;
    private readonly IAttachmentSavingService _attachmentSavingService;
    private readonly IAttachmentRenamingService _attachmentRenamingService;

    /// <summary>
    /// Returns void, so callers cannot await it; the box is told of the new attachment only after
    /// both the add and the database read have finished.
    /// </summary>
    public async void OnNewAttachmentCandidatesReceived(WpBasicPage page, SynAttachmentBox attachmentBox,
        List<string> fileUris, string contextId2 = null)
    {
        // The page's ContextId is the default, and it is replaced by the opened document's default
        // id whenever a document is open.
        var contextId = page.ContextId;
        var attachmentType = attachmentBox.AttachmentType;
        if (page.OpenedDocument is not null)
        {
            contextId = page.OpenedDocument.WpDefaultDocumentId.ToString();
        }

        if (page.IsInteractiveDocumentPage)
        {
            if (page.OpenedDocument is not null)
            {
                contextId = page.OpenedDocument.WpDefaultDocumentId.ToString();
            }
        }

        // The document's current attachment count is passed along, and the last argument is
        // contextId2 when given, else the box's name; for example, with contextId2 null and a box
        // named "Invoices", "Invoices" is passed.
        var result = await _attachmentCreationService.AddAttachments(page.WpDocument,
            contextId, fileUris, page.WpDocument.Attachments.Count,
            contextId2 ?? attachmentBox.BoxName);
        // The box lists attachments: the one stored under the returned Guid (none when nothing was stored).
        Attachment createdAttachment;
        // A new database context is built from the current connection string just for this lookup
        // and disposed right after; FirstOrDefault yields null when no row has the returned id.
        using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
        {
            createdAttachment = db.Attachments.FirstOrDefault(a => a.Id == result);
        }
        attachmentBox.AttachmentCreated(createdAttachment);
    }

    public void OnRemoveAttachment(WpBasicPage page, Attachment attachment)
    {
        _attachmentRemovalService.RemoveAttachment(attachment);
    }

    /// <summary>
    /// Runs synchronously and returns an already completed task, so a caller awaiting it does not
    /// wait for any work the handlers start.
    /// </summary>
    public Task OnAttachmentActionChanged(WpBasicPage page, AttachmentActionEventArgs args)
    {
        switch (args.AttachmentAction)
        {
            case AttachmentAction.AttachmentNameChanged:
                AttachmentAction_NameChanged(page, args.Attachments);
                break;
            case AttachmentAction.DoubleClicked:
                AttachmentAction_DoubleClicked(page, args.Attachments);
                break;
            case AttachmentAction.SaveAttachmentAsRequested:
                AttachmentAction_SaveAttachmentAs(args.Attachments);
                break;
            case AttachmentAction.PrintAttachmentRequested:
                AttachmentAction_PrintAttachment(args.Attachments);
                break;
            // These two kinds are listed so that they fall through without reaching the error log
            // in the default branch.
            case AttachmentAction.SelectionChanged:
                break;
            case AttachmentAction.DataLoaded:
                break;
            default:
                Logger.Error($"Did not recognize attachment action: {args.AttachmentAction}");
                break;
        }

        return Task.FromResult(0);
    }

    private void AttachmentAction_NameChanged(WpBasicPage page, IList selectedItems)
    {
        // A null selection gives null and the service is skipped; an empty list or one holding no
        // Attachment still makes the call, with FirstOrDefault giving null.
        var attachments = selectedItems?.OfType<Attachment>().ToList();
        if (attachments is not null)
        {
            // Only the first selected attachment is renamed, under the page's document id.
            _attachmentRenamingService.RenameAttachment(page.WpDocument.Id, attachments.FirstOrDefault());
        }
    }

    private void AttachmentAction_DoubleClicked(WpBasicPage page, IList selectedItems)
    {
        var attachments = selectedItems?.OfType<Attachment>().ToList();
        if (attachments is not null)
        {
            // The page itself is passed to the opening service along with the document id and the
            // first attachment.
            _attachmentOpeningService.OpenAttachment(page.WpDocument.Id,
                attachments.FirstOrDefault(), page);
        }
    }

    private void AttachmentAction_SaveAttachmentAs(IList selectedItems)
    {
        var attachments = selectedItems?.OfType<Attachment>().ToList();
        if (attachments is not null)
        {
            // Unlike renaming and opening, every selected attachment is passed on.
            _attachmentSavingService.SaveAttachmentsAs(attachments);
        }
    }

    private void AttachmentAction_PrintAttachment(IList selectedItems)
    {
        var attachments = selectedItems?.OfType<Attachment>().ToList();
        if (attachments is not null)
        {
            // The printer is read from GetSelectedPrinter at the moment of the call; the returned
            // task is kept in a local and not awaited, so this method returns while printing may
            // still run.
            var task = _attachmentPrintingService.PrintAttachments(attachments, Documents.Helpers.PrintSignatures.GetSelectedPrinter());
        }
    }
}
