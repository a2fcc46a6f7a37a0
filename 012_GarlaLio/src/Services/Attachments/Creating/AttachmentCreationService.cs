/*
 * Adds dropped or selected files as attachments to a document and reports the outcome to the user
 * through message boxes. AddAttachments first checks the combined attachment count against a
 * limit, then skips any path without an extension or with a forbidden extension, and hands each
 * remaining file to AddAttachment. AddAttachment looks for an attachment with the same path on the
 * document and then either keeps it, replaces it after a Yes answer, or adds a new one. The
 * injected data service stores each change, and the event aggregator then publishes the matching
 * removed and added events.
 */
using log4net;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarlaLio.DataAccess;
using GarlaLio.Events.Attachments;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Data;
using Attachment = GarlaLio.Models.Entities.Attachment;
using MessageBox = MinoTia.SynMessageBox;
using MessageBoxButtons = MinoTia.SynMessageBoxButtons;
using MessageBoxIcon = MinoTia.SynMessageBoxIcons;
using MessageBoxResult = MinoTia.SynMessageBoxResult;


namespace GarlaLio.Services.Attachments.Creating
{
    public sealed partial class AttachmentCreationService
    {
        #region CONSTANTS
        /// <summary>
        /// Cap on existing plus newly requested attachments; it is ignored when
        /// WpSoftConfig.SubdocumentLimitsUnlimited is set.
        /// </summary>
        private const int MaxNumberOfAttachments = 6;
        #endregion //CONSTANTS


        #region FIELDS
        /// <summary>
        /// Stores added and replaced attachments for the document.
        /// </summary>
        private readonly IAttachmentDataService _attachmentDataService;
        /// <summary>
        /// Publishes AttachmentAddedEvent and AttachmentRemovedEvent after each stored change.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        #endregion //FIELDS


        #region CONSTRUCTORS
        public AttachmentCreationService(IAttachmentDataService attachmentDataService, IEventAggregator eventAggregator)
        {
            _attachmentDataService = attachmentDataService;
            _eventAggregator = eventAggregator;
        }
        #endregion //CONSTRUCTORS


        #region PROPERTIES
        /// <summary>
        /// Used only in AddAttachment's catch block to log errors before the error box is shown.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AttachmentCreationService));
        #endregion //PROPERTIES


        #region METHODS

        /// <summary>
        /// Adds one or multiple attachment files
        /// to the document.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="contextId"></param>
        /// <param name="attachments"></param>
        /// <param name="numberOfAttachments"></param>
        /// <param name="contextId2"></param>
        public async Task<Guid> AddAttachments(WpDocument document, string contextId, List<string> attachments, int numberOfAttachments, string contextId2)
        {
            Guid newDocGuid = Guid.Empty;

            // AttachmentLimitsAreExceeded returns true when adding is allowed, so a false result
            // rejects the whole batch and returns Guid.Empty.
            if (!AttachmentLimitsAreExceeded(attachments, numberOfAttachments))
                return newDocGuid;

            newDocGuid = Guid.Empty;

            foreach (string attachment in attachments)
            {
                // True only for a non-empty path with an extension, so "C:\docs\report" is
                // rejected while "C:\docs\report.pdf" goes on to the extension check.
                var pathOnly = Path.HasExtension(attachment) && !string.IsNullOrEmpty(attachment);

                // A rejected file only shows a warning, and the loop moves on to the next path.
                if (!pathOnly || !AttachmentTypeIsPermitted(attachment))
                    MessageBox.Show(Translations.MainWindowViewModel_AddAttachment_Pfad_unvollständig__Der_Anhang_konnte_nicht_hinzugefügt_werden_, Translations.MainWindowViewModel_AddAttachment_Bitte_prüfen_Sie_den_Dateipfad_, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    // Each call overwrites the result, so the method returns the outcome of the
                    // last file added. If that last call fails or the user declines, the result is
                    // Guid.Empty even when earlier files were added.
                    newDocGuid = await AddAttachment(document, attachment, contextId, contextId2);
                }

            }
            
            return newDocGuid;
        }

        /// <summary>
        /// Adds an existing file on the specific personal drive to our document database
        /// </summary>
        /// <param name="document"></param>
        /// <param name="filePath"></param>
        /// <param name="contextId"></param>
        /// <param name="contextId2"></param>
        /// <returns></returns>
        private async Task<Guid> AddAttachment(WpDocument document, string filePath, string contextId, string contextId2)
        {
            // Stays Guid.Empty when the user declines a replacement or an exception is caught.
            Guid newDocGuid = Guid.Empty;

            try
            {
                Attachment newAttachment = null;

                // The page's own box passes an empty contextId2 (WpBasicPage.AddDroppedFiles): then
                // only attachments outside a sub-box (no ContextId2) match, so one with the same
                // path in a sub-box counts as new.
                if (string.IsNullOrEmpty(contextId2))
                    newAttachment = document.Attachments.FirstOrDefault(c => StringIs.Equal(c.FilePath, filePath) && string.IsNullOrEmpty(c.ContextId2));
                else
                    newAttachment = document.Attachments.FirstOrDefault(c => StringIs.Equal(c.FilePath, filePath));


                // A match means the file is already on the document, so it is either kept or
                // replaced, never added twice.
                if (newAttachment != null)
                {
                    if (AttachmentAlreadyAdded(newAttachment))
                    {
                        var m = MessageBox.Show(StringFormats.English.FileAttachmentTest(Translations.CommonTranslations.AttachmentAlreadyPresent, newAttachment.Filename, Translations.CommonTranslations.WishToAddAlreadyExistingAttachment),
                            Translations.CommonTranslations.AttachmentAlreadyPresent, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // The existing attachment is kept, and its Id is returned as if it had
                        // just been added.
                        newDocGuid = newAttachment.Id;
                        
                    }

                    else if (AttachmentShallBeAddedAgain(newAttachment))
                    {
                        // Reached only after the user answers Yes; No or Cancel leaves the
                        // document unchanged and returns Guid.Empty.
                        var newAtt = new Attachment(filePath, contextId, contextId2);

                        await
                            _attachmentDataService.ReplaceAttachment(document, newAtt, newAttachment, filePath);

                        // Listeners first get the removal of the old attachment and then the
                        // addition of its replacement.
                        _eventAggregator.GetEvent<AttachmentRemovedEvent>().Publish(newAttachment);

                        _eventAggregator.GetEvent<AttachmentAddedEvent>().Publish(newAtt);

                        newDocGuid = newAtt.Id;
                        newAtt = null;

                    }
                }
                else
                {
                    // No attachment on the document has this path (within the scope set by
                    // contextId2), so a new one is created with both context ids.
                    var newAtt = new Attachment(filePath, contextId, contextId2);


                    await
                        _attachmentDataService.AddAttachment(document, newAtt, filePath);

                    _eventAggregator.GetEvent<AttachmentAddedEvent>().Publish(newAtt);

                    newDocGuid = newAtt.Id;
                    newAtt = null;
                }

                newAttachment = null;

            }
            catch (Exception e)
            {
                if (Logger.IsErrorEnabled)
                    Logger.Error(e);

                // Any failure during lookup, storing or publishing ends here; the error is logged
                // if enabled and shown in full to the user.
                var f = MessageBox.Show(StringFormats.English.InternalProgramError(e.ToString()),
                    Translations.EditorViewModel_StartSnapshotCommand_Internal_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return newDocGuid;

        }


        /// <summary>
        /// Asks the user whether an attachment
        /// that is already present shall be added again.
        /// </summary>
        /// <param name="attachment"></param>
        /// <returns>True = the user confirmed with Yes</returns>
        private static bool AttachmentShallBeAddedAgain(Attachment attachment)
        {
            // Uses the same message as the "already present" notice but offers Yes, No and Cancel,
            // with No as the default button.
            var result = MessageBox.Show(StringFormats.English.FileAttachmentTest(Translations.CommonTranslations.AttachmentAlreadyPresent, attachment.Filename, Translations.CommonTranslations.WishToAddAlreadyExistingAttachment),
                Translations.CommonTranslations.AttachmentAlreadyPresent, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxResult.No);

            // Cancel is treated like No; only an explicit Yes allows a replacement.
            return result == MessageBoxResult.Yes;
        }


        /// <summary>
        /// Checks if the limit for the number of subdocuments
        /// is not exceeded.
        /// </summary>
        /// <param name="attachments"></param>
        /// <param name="numberOfAttachments"></param>
        /// <returns>True = If it is okay to add Attachment, False = the addition would exceed the # of Attachments</returns>
        private static bool AttachmentLimitsAreExceeded(List<string> attachments, int numberOfAttachments)
        {
            // With unlimited limits the count is not checked and the method always allows the
            // addition.
            if(!WpSoftConfig.SubdocumentLimitsUnlimited)
                if (numberOfAttachments + attachments.Count > MaxNumberOfAttachments)
                {
                    // Example: 4 existing plus 3 new gives 7, which is above 6 and is refused,
                    // while 4 plus 2 gives 6, which passes.
                    MessageBox.Show(Translations.CommonTranslations.TheLimitForSubdocuments + " " + MaxNumberOfAttachments, Translations.CommonTranslations.AttachmentLimitExceeded, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return false;
                }

            return true;
        }

        /// <summary>
        /// Tells us whether the extension of the passed path is permitted.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool AttachmentTypeIsPermitted(string path)
        {
            // Path.GetExtension includes the leading dot and returns null for a null path; the
            // lower-cased result is compared against each entry.
            var forbiddenExtension = Path.GetExtension(path)?.ToLower();

            // True when no forbidden entry equals the extension; an empty forbidden list allows
            // every extension.
            return GarlaLio.Constants.Attachments.ForbiddenExtensions.All(extension => !StringsAre.Equal(extension, forbiddenExtension));

        }
        #endregion //METHODS
    }
}
