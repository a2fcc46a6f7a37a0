/*
 * Prints a batch of attachments through the Windows shell. PrintAttachments gives the original
 * list to two separate filters. Unless IsNetwork is set, attachments with ATTA_FILE set are listed
 * to the user in one warning. The second filter picks which attachments go on to PrintAttachment,
 * which handles them one at a time and awaits each. An attachment either gets an information
 * message, has its link target opened, or has its stored data copied to a temporary path that is
 * then opened. OpenLink is where every process is started with a shell verb, and it also handles
 * the demo-version stop and launch errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.Services.Attachments.Data;
using GarlaLio.Services.Attachments.Paths;
using MinoTia;

namespace GarlaLio.Services.Attachments.Printing
{
    public partial class AttachmentPrintingService : IAttachmentPrintingService
    {
        /// <summary>
        /// Copies stored attachment content to disk, to the temporary path chosen by the path
        /// locator below.
        /// </summary>
        private readonly IAttachmentDataService _attachmentDataService;
        private readonly IAttachmentPathLocatorService _attachmentPathLocatorService;

        public AttachmentPrintingService(IAttachmentDataService attachmentDataService, IAttachmentPathLocatorService attachmentPathLocatorService)
        {
            _attachmentDataService = attachmentDataService;
            _attachmentPathLocatorService = attachmentPathLocatorService;
        }

        /// <summary>
        /// One logger shared by all instances and named after this class; it records per-attachment
        /// print failures and process launch errors.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both filters work on the original list, so the warning and the print selection do not
        /// depend on each other. On a non-network installation, an ATTA_FILE attachment is named in
        /// the warning and also left out of printing.
        /// </summary>
        public async Task PrintAttachments(List<Attachment> attachments, WpPrinter printer)
        {
            List<Attachment> filteredAttachments = FilterPrintableAttachments(attachments);
            // The null check covers the network case, where FilterPrintableAttachments returns
            // null and no warning is shown.
            if (filteredAttachments != null && filteredAttachments.Any())
            {
                ShowWarningToUser(filteredAttachments);
            }
            List<Attachment> filteredAttachmentsToPrint = FilterAttachmentsForPrinting(attachments);
            foreach (Attachment attachmentToPrint in filteredAttachmentsToPrint)
            {
                // A failure on one attachment is logged and the loop moves on to the next, so one
                // bad file does not stop the rest of the batch; nothing is reported to the user
                // here.
                try
                {
                    await PrintAttachment(attachmentToPrint, printer);
                }
                catch (Exception ex)
                {
                    _log.Fatal(string.Concat("Printing the attachment ", attachmentToPrint.FilePath, " failed."), ex);
                }
            }
        }

        /// <summary>
        /// Show the Demo version warning
        /// </summary>
        public void ShowPrintDemoWarning()
        {
            SynMessageBox.Show(Resource.DemoVersionTitle, Resource.FunctionNoImplemented, SynMessageBoxButtons.OK, SynMessageBoxIcons.Error);
        }

        /// <summary>
        /// Prints an attachment. Linked attachments are printed from their link target, stored attachments are
        /// first written to their local file path and then printed from there.
        /// </summary>
        /// <param name="attachment">The attachment to be printed.</param>
        /// <param name="printer">If not null or empty, this printer is used to print the attachment.</param>
        private async Task PrintAttachment(Attachment attachment, WpPrinter printer)
        {
            // LINK is checked before Link: an attachment with LINK set only gets a not-printable
            // message naming its FilePath and is never opened. On a network installation, the
            // ATTA_FILE attachments that FilterAttachmentsForPrinting lets through end up here.
            if (attachment.LINK)
            {
                SynMessageBox.Show(string.Concat(Resource.AttachmentNotPrintableStart, attachment.FilePath, Resource.AttachmentNotPrintableEnd), Resource.PrintAttachmentTitle
                    , SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
            }
            else if (attachment.Link)
            {
                // Open the link
                OpenLink(attachment.GetRealFilePath(), printer);
            }
            else
            {
                // Get the file path
                Guid attachmentId = !string.IsNullOrEmpty(attachment.FilePath) ? attachment.Id : attachment.WpDocumentId.Value;
                // The path is resolved from the attachment's own Id when FilePath is set,
                // otherwise from WpDocumentId; a missing WpDocumentId throws here and is caught by the
                // loop in PrintAttachments.
                string path = _attachmentPathLocatorService.GetPathForTemporaryFile(attachmentId, Path.GetFileName(attachment.GetRealFilePath()));
                // Awaited so the file is fully written before OpenLink hands the path to the
                // shell.
                await _attachmentDataService.CopyAttachmentIntoFileSystem(attachment, path);

                // Open the file
                OpenLink(path, printer);
            }
        }

        private void OpenLink(string path, WpPrinter printer)
        {
            // In the demo version no process is started; the user only sees the demo warning.
            if (App.IsDemoVersion)
            {
                ShowPrintDemoWarning();
                return;
            }

            try
            {
                // UseShellExecute is needed for the Verb below to take effect, since the shell
                // resolves verbs from the file's type.
                var processStartInfo = new ProcessStartInfo(path);
                processStartInfo.UseShellExecute = true;
                processStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                processStartInfo.CreateNoWindow = true;
                ProcessStartInfo info = processStartInfo;
                // With no usable printer, the Print verb is used. With a named printer, the
                // OpenInNewProcess verb is used and the name is passed as the argument in quotes,
                // so a printer named Office 1 becomes the argument "Office 1".
                if (printer == null || String.IsNullOrWhiteSpace(printer.ToString()) || String.IsNullOrEmpty(printer.PrinterName))
                {
                    info.Verb = Resource.Print;
                }
                else
                {
                    info.Verb = Resource.OpenInNewProcess;
                    if (!String.IsNullOrEmpty(printer.PrinterName))
                    {
                        info.Arguments = String.Format("\"{0}\"", printer.PrinterName);
                    }
                }

                // Verbs lists the verbs the shell registers for this file's type. The process is
                // started when there is no printer or when the type offers OpenInNewProcess.
                // Otherwise, for example with a named printer and a type that lacks that verb, the
                // user is told the file cannot go to that printer and nothing is started.
                if (printer == null || String.IsNullOrWhiteSpace(printer.ToString()) || info.Verbs.Contains(Resource.OpenInNewProcess, StringComparer.OrdinalIgnoreCase))
                {
                    Process printProcess = new Process();
                    printProcess.StartInfo = info;
                    printProcess.Start();
                }
                else
                {
                    string[] messageParts = { Resource.FileName, Path.GetFileNameWithoutExtension(path), Resource.Printer, printer.PrinterName, Resource.WarningChromeNotSupportPrintInSpecifyPrinter };

                    MinoTia.SynMessageBoxResult isNewVersionFinished = MinoTia.SynMessageBox.Show(string.Concat(messageParts), Resource.OpenFileErrorTitle
                        , MinoTia.SynMessageBoxButtons.OK , MinoTia.SynMessageBoxIcons.Information);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or starting the process is logged when error logging
                // is enabled, then reported with a generic error message instead of being thrown
                // back to PrintAttachments.
                if (_log.IsErrorEnabled)
                {
                    _log.Error(ex);
                }
                MinoTia.SynMessageBox.Show(Resource.OpenFileErrorMessage, Resource.OpenFileErrorTitle, MinoTia.SynMessageBoxButtons.OK, MinoTia.SynMessageBoxIcons.Error);
            }
        }

        private static List<Attachment> FilterAttachmentsForPrinting(List<Attachment> attachments)
        {
            // Keeps every attachment with ATTA_FILE unset; one with ATTA_FILE set is kept only on a
            // network installation and only when LINK is also set.
            return attachments.Where(x =>
            {
                if (x.ATTA_FILE)
                {
                    if (x.ATTA_FILE && IsNetwork)
                        return (x.LINK ? 1 : 0) == 1;
                    else
                        return false;
                }
                else
                    return !x.ATTA_FILE;
            })
            .ToList();
        }

        private static List<Attachment> FilterPrintableAttachments(List<Attachment> attachments)
        {
            // On a network installation no warning list is built, and null is returned rather than
            // an empty list; PrintAttachments checks for it.
            if (IsNetwork)
            {
                return null;
            }

            // Otherwise every ATTA_FILE attachment is returned for the warning, which matches
            // exactly the ones FilterAttachmentsForPrinting drops when IsNetwork is false.
            return attachments.Where(x => x.ATTA_FILE)
                .ToList();
        }

        private static void ShowWarningToUser(List<Attachment> attachments)
        {
            // One FilePath per line, so the user sees every skipped attachment in a single message.
            var allFilesName = string.Join(Environment.NewLine, attachments.Select(x => x.FilePath).ToList());
            MinoTia.SynMessageBoxResult networkAndXpMessage = MinoTia.SynMessageBox.Show(
                                string.Concat(Resource.AttachmentErrorCopyToClipboard , Environment.NewLine , allFilesName),
                                Resource.AttachmentError,
                                MinoTia.SynMessageBoxButtons.OK,
                                MinoTia.SynMessageBoxIcons.Information);
        }
    }
}
