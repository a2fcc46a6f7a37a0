/*
 * Opens an attachment with Process.Start once its real file exists and there is either no
 * temporary copy or HasOriginalFileChanged returns true. PDFs launch from the real path. Other
 * files are first copied to a per-document temporary path from the path locator and launched from
 * that copy. A successful launch marks the attachment opened. For copies it also records the
 * copy's path and time and flags the page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using log4net;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Data;
using GarlaLio.Services.Attachments.Paths;

namespace GarlaLio.Services.Attachments.Opening
{
    public class AttachmentOpeningService : IAttachmentOpeningService
    {
        private readonly IAttachmentPathLocatorService _attachmentPathLocatorService;
        private readonly IAttachmentDataService _attachmentDataService;
        

        public AttachmentOpeningService(IAttachmentPathLocatorService attachmentPathLocatorService,
                                        IAttachmentDataService attachmentDataService)
        {
            _attachmentPathLocatorService = attachmentPathLocatorService;
            _attachmentDataService = attachmentDataService;
        }

        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public async Task OpenAttachment(Guid wpDocumentId, Attachment attachment, WpBasicPage page = null)
        {
            // The extension test is an exact, case-sensitive match, so ".PDF" takes the copying
            // branch.
            const string nonCachedFiles = ".pdf";
            if (File.Exists(attachment.GetRealFilePath()) 
                && (!File.Exists(attachment.TempFilename) || HasOriginalFileChanged(attachment)))
            {
                var fileExtension = Path.GetExtension(attachment.GetRealFilePath());
                if (nonCachedFiles.Equals(fileExtension))
                {
                    // PDFs open in place, so TempFilename and FileTimeStamp stay unchanged and the page is not
                    // flagged.
                    if (OpenFileLocally(attachment.GetRealFilePath()))
                        attachment.IsOpened = true;
                }
                else
                {
                    // A null WpDocumentId falls back to the empty Guid, so all such attachments
                    // share one folder. The file name is kept, so same-named attachments map to
                    // the same path.
                    var temporaryPath = _attachmentPathLocatorService.GetPathForTemporaryFile(
                        attachment.WpDocumentId ?? new Guid(), Path.GetFileName(attachment.GetRealFilePath()));
                    // Awaited so the copy has finished before the launch.
                    await _attachmentDataService.CopyAttachmentIntoFileSystem(attachment, temporaryPath);
                    if (OpenFileLocally(temporaryPath))
                    {
                        attachment.IsOpened = true;   
                        // While this copy exists, later calls find HasOriginalFileChanged false
                        // and launch nothing.
                        attachment.TempFilename = temporaryPath;
                        attachment.FileTimeStamp = DateTime.Now;
                        if (page != null)
                            page.IsPageDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// When the real file exists but the temporary copy does not, shows an OK/Cancel dialog
        /// defaulting to Cancel and returns true only for OK. In every other case it returns false
        /// without asking.
        /// </summary>
        private bool HasOriginalFileChanged(Attachment attachment)
        {
            if (File.Exists(attachment.GetRealFilePath()))
            {
                if (!File.Exists(attachment.TempFilename))
                {
                    var result =
                        MinoTia.SynMessageBox.ShowMessageOKCancelWithCancelButtonDefault("File Problems",
                            "Original File And Local Attachment Missing",
                            "Re-process original attachment Document (any attachments that you have processed will be deleted and you will need to re-process it)?",
                            MinoTia.SynMessageBoxIcons.Warning);
                    return result == MinoTia.SynMessageBoxResult.OK;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when Process.Start does not throw. On an exception it logs the error, shows
        /// a warning and returns whether that dialog's result equals OK.
        /// </summary>
        private static bool OpenFileLocally(string path)
        {
            try
            {
                var process = Process.Start(path);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                var result = MinoTia.SynMessageBox.ShowMessage("Open Attachment Error",
                    "Could Not Open Attachment",
                   "Please re-process original attachment Document (any attachments that you have processed will be deleted and you will need to re-process it)?",
                    MinoTia.SynMessageBoxIcons.Warning
                );
                return result == MinoTia.SynMessageBoxResult.OK;
            }
        }
    }
}
