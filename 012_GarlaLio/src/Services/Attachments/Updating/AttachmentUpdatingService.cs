using log4net;
using MinoTia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GarlaLio;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Extensions;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Data;

namespace GarlaLio.Services.Attachments.Updating;

/// <summary>
/// Service for updating attachment content from disk when files have been modified
/// </summary>
public sealed partial class AttachmentUpdatingService : IAttachmentUpdatingService
{
    private readonly IAttachmentDataService _attachmentDataService;
    private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

    public AttachmentUpdatingService(IAttachmentDataService attachmentDataService)
    {
        _attachmentDataService = attachmentDataService;
    }

    /// <summary>
    /// Updates the open attachments of a page from disk after the user agreed to close them
    /// </summary>
    /// <param name="page">The page containing attachments to update</param>
    public async Task UpdateAttachments(WpBasicPage page)
    {
        var attachments = GetOpenAttachments(page);
        if (attachments == null || !attachments.Any())
            return;

        // The user is asked before any file is read. Answering No leaves the page and its
        // attachments unchanged. Answering Yes sets CloseAttachments on the page.
        if (!PromptUserForOpenAttachments(page))
            return;

        var readableAttachments = FilterReadableAttachments(attachments);

        // Except uses the attachments' equality. Because the readable list is taken from the same
        // list, the rest are exactly the files over the size limit.
        var unreadableAttachments = attachments.Except(readableAttachments).ToList();

        // Update outdated attachments
        await UpdateOutdatedAttachments(readableAttachments);

        // The warning is shown only after the readable attachments have been handled, and only if
        // at least one file was too large.
        if (unreadableAttachments.Any())
            WarnUserOfUnreadableAttachments(unreadableAttachments);
    }

    /// <summary>
    /// Redraws the attachment lists of the page's attachment boxes from their current items
    /// </summary>
    public void RefreshAttachments(WpBasicPage page)
    {
        foreach (var attachmentBox in UIHelper.FindLogicalChildren<MinoTia.SynAttachmentBox>(page))
            attachmentBox.AttachmentListBox?.Items.Refresh();
    }

    /// <summary>
    /// The tab shown on a page with a generic review changed: its attachment lists are redrawn,
    /// as RefreshAttachments does.
    /// </summary>
    public void UpdateGenericUeberpruefung(WpBasicPage page)
    {
        RefreshAttachments(page);
    }

    /// <summary>
    /// Gets all extracted attachments of the page whose file exists on disk
    /// </summary>
    private static List<Attachment>? GetOpenAttachments(WpBasicPage page)
    {
        // The page itself is searched first. Its list view control is searched only if no box is
        // found there.
        var mainBox = UIHelper.FindLogicalChildren<MinoTia.SynAttachmentBox>(page).FirstOrDefault();
        if (mainBox == null)
        {
            var listViewPage = page.ucListViewControl;
            mainBox = listViewPage != null
                ? UIHelper.FindLogicalChildren<MinoTia.SynAttachmentBox>(listViewPage).FirstOrDefault()
                : null;
        }

        // This returns null when the page has no attachment box. Only opened attachments whose
        // local copy (TempFilename) is set and still exists on disk are included.
        return mainBox?.AttachmentListBox.Items.OfType<Attachment>().Where(a => a.IsOpened && !string.IsNullOrEmpty(a.TempFilename) && File.Exists(a.TempFilename)).ToList();
    }

    /// <summary>
    /// Filters attachments to only include readable files
    /// </summary>
    private static List<Attachment> FilterReadableAttachments(List<Attachment> attachments)
    {
        var readableAttachments = new List<Attachment>();
        foreach (var attachment in attachments)
        {
            if (IsAttachmentReadable(attachment))
                readableAttachments.Add(attachment);
        }
        return readableAttachments;
    }

    /// <summary>
    /// Checks if an attachment file is within size limits
    /// </summary>
    private static bool IsAttachmentReadable(Attachment attachment)
    {
        var fileInfo = new FileInfo(attachment.TempFilename);
        // The limit is exclusive, so a file exactly MaxFileSize bytes long still
        // counts as readable. FileInfo.Length throws if the file was removed after the earlier
        // existence check.
        if (fileInfo.Length > GarlaLio.Constants.Attachments.MaxFileSize)
            return false;

        return true;
    }

    /// <summary>
    /// Prompts user to close open attachments before updating
    /// </summary>
    /// <returns>True if user wants to proceed, false otherwise</returns>
    private static bool PromptUserForOpenAttachments(WpBasicPage page)
    {
        var result = UserPrompt.ShowYesNo("Open attachments can only be automatically updated when they have been closed first." + Environment.NewLine
                                          + Environment.NewLine
                                          + "Would you like to do this?" + Environment.NewLine
                                          + Environment.NewLine
                                          + "* Unsaved changes in the window will not be affected." + Environment.NewLine
                                          + "* The window state is preserved.",
            UserPrompt.YES_CAPTION,
            UserPrompt.NO_CAPTION,
            SynMessageBoxIcons.Question);

        if (result == MinoTia.SynMessageBoxResult.No)
            return false;

        page.GenericSettings.CloseAttachments = true;
        return true;
    }

    /// <summary>
    /// Warns user about unreadable attachments
    /// </summary>
    private static void WarnUserOfUnreadableAttachments(List<Attachment> unreadableAttachments)
    {
        var attachmentNames = string.Join(Environment.NewLine,
            unreadableAttachments.Select(a => a.Filename));

        var result = UserPrompt.ShowYesNo("The following attachments are too large or invalid and will not be automatically updated from disk:" + Environment.NewLine
                                          + Environment.NewLine
                                          + attachmentNames + Environment.NewLine
                                          + Environment.NewLine
                                          + "Would you like to proceed with the remaining attachments?",
            UserPrompt.YES_CAPTION,
            UserPrompt.NO_CAPTION,
            SynMessageBoxIcons.Question);
    }

    /// <summary>
    /// Updates all readable attachments that are outdated, restoring their values on failure
    /// </summary>
    private async Task UpdateOutdatedAttachments(List<Attachment> readableAttachments)
    {
        foreach (var attachment in readableAttachments)
        {
            // The snapshot is taken before the try block so the catch can roll back anything that
            // UpdateAttachment changed on the attachment before it failed.
            var originalValues = StoreAttachmentOriginalValues(attachment);
            try
            {
                await TryUpdateAttachment(attachment);
            }
            catch (Exception ex)
            {
                RestoreAttachmentOriginalValues(attachment, originalValues);
                var message = $"An error occurred while updating the attachment '{attachment.Filename}'{Environment.NewLine}{ex.Message}";
                UserPrompt.ShowError(message);
                if (_log.IsErrorEnabled)
                    _log.Error(ex);
                // The exception is rethrown after the rollback, so the attachments after this one
                // in the list are not processed and the caller receives the exception.
                throw;
            }
        }
    }

    /// <summary>
    /// Stores original attachment values for rollback
    /// </summary>
    private Dictionary<string, object> StoreAttachmentOriginalValues(Attachment attachment)
    {
        return new Dictionary<string, object>
        {
            [nameof(Attachment.FileTimeStamp)] = attachment.FileTimeStamp,
            [nameof(Attachment.IsOpened)] = attachment.IsOpened,
            [nameof(Attachment.TempFilename)] = attachment.TempFilename,
            ["RefreshId"] = attachment.IsTemplate ? null : attachment.RefreshId,
            ["IsTemplate"] = attachment.IsTemplate
        };
    }

    /// <summary>
    /// Restores original attachment values
    /// </summary>
    private void RestoreAttachmentOriginalValues(Attachment attachment, Dictionary<string, object> originalValues)
    {
        // The keys and casts must match StoreAttachmentOriginalValues. A null DateTime? is boxed
        // as null, so the cast back gives null again.
        attachment.FileTimeStamp = (DateTime?)originalValues[nameof(Attachment.FileTimeStamp)];
        attachment.IsOpened = (bool)originalValues[nameof(Attachment.IsOpened)];
        attachment.TempFilename = (string)originalValues[nameof(Attachment.TempFilename)];
        // This checks the attachment's IsTemplate as it is now, because IsTemplate itself is only
        // restored on the next line. Swapping these two lines would make the check use the
        // restored value instead.
        if (!attachment.IsTemplate)
            attachment.RefreshId = (byte[])originalValues["RefreshId"];
        attachment.IsTemplate = (bool)originalValues["IsTemplate"];
    }

    /// <summary>
    /// Attempts to update a single attachment if it's outdated
    /// </summary>
    private Task TryUpdateAttachment(Attachment attachment)
    {
        // The disk time comes from File.GetLastWriteTime, which is local time. The same value is
        // used for the comparison and passed to UpdateAttachment.
        var lastWrittenTime = File.GetLastWriteTime(attachment.TempFilename);

        // When there is no significant difference, a completed task is returned and no data
        // service call is made.
        if (!IsAttachmentOutdated(attachment, lastWrittenTime))
            return GarlaLio.Extensions.CompletedTask.Instance;

        return _attachmentDataService.UpdateAttachment(attachment, attachment.TempFilename, lastWrittenTime);
    }

    /// <summary>
    /// Checks if an attachment is outdated compared to disk file
    /// </summary>
    private static bool IsAttachmentOutdated(Attachment attachment, DateTime lastWrittenTime)
    {
        return lastWrittenTime.HasSignificantDifference(attachment.FileTimeStamp);
    }
}
