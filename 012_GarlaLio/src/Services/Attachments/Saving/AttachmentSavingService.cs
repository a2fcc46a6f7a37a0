/*
 * Saves attachments to disk through Windows dialogs. A single attachment goes through a save-file
 * dialog. Several go into a fixed subfolder of a chosen folder, with an overwrite prompt for each
 * existing file. Scan documents are refused and listed whenever the temporary-files directory
 * setting is non-null. The bytes are written by the injected data service, and every failure is
 * logged and shown in a message box rather than thrown.
 */
using log4net;
using MinoTia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Data;

namespace GarlaLio.Services.Attachments.Saving
{

    public partial class AttachmentSavingService : IAttachmentSavingService
    {
        /// <summary>
        /// One logger per declaring type; save failures are written here before the user sees a
        /// message box.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        /// <summary>
        /// Does the actual copy of attachment content to a file path.
        /// </summary>
        private readonly IAttachmentDataService _attachmentDataService;


        public AttachmentSavingService( IAttachmentDataService attachmentDataService )
        {
            _attachmentDataService = attachmentDataService;
        }


        public async void SaveAttachmentsAs( List<Attachment> attachments )
        {
            // A one-item list takes the save-file dialog path instead. An empty list still falls
            // through to the folder prompt.
            if ( attachments.Count() == 1 )
            {
                SaveAttachmentAs( attachments[0] );
                return;
            }

            if ( !SelectDirectory( out string selectedDirectory ) )
            {
                return;
            }

            // Null when the temporary-files setting is null, which is why both the null check and
            // Any are needed.
            var attachmentsWhichCannotBeOpened = GetAttachmentsWhichCannotBeOpened( attachments );
            if ( attachmentsWhichCannotBeOpened != null && attachmentsWhichCannotBeOpened.Any() )
            {
                ShowAttachmentsWhichCannotBeOpened( attachmentsWhichCannotBeOpened );
            }

            // Complements the previous filter. With the setting non-null, a scan document and a
            // normal file give one listed warning and one saved file. With the setting null, both
            // are saved.
            var attachmentsWhichCanBeOpened = GetAttachmentsWhichCanBeOpened( attachments );

            foreach ( var attachment in attachmentsWhichCanBeOpened )
            {
                var fileName = Path.Combine( selectedDirectory, attachment.Filename );
                // Filename is joined to the folder as given. If it is rooted or holds ".."
                // segments, the combined path can point outside the chosen folder, so such names
                // are reported and skipped.
                if ( !IsInsideDirectory( selectedDirectory, fileName ) )
                {
                    _log.Error( $"Failed to save attachment to location {fileName}" );
                    SynMessageBox.Show( $"Nepodarilo sa uložiť prílohu {attachment.Filename} na disk.", "Chyba", SynMessageBoxButtons.OK, SynMessageBoxIcons.Error );
                    continue;
                }

                // Short-circuit means the overwrite prompt appears only for an existing file;
                // answering No skips that attachment.
                if ( !File.Exists( fileName ) || SynMessageBox.Show( $"Súbor '{attachment.Filename}' už existuje. Chcete existujúci súbor prepísať?", "Upozornenie", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Error ) == SynMessageBoxResult.Yes )
                {
                    // Awaited in turn, so each copy finishes before the next prompt or save
                    // starts.
                    await SaveAttachmentToLocation( attachment, fileName );
                }
            }
        }

        public async void SaveAttachmentAs( Attachment attachment )
        {
            // Same refusal rule as the folder path, applied to the lone attachment.
            if ( ApplicationConfig.PATH_TO_TEMPORARY_FILES_DIRECTORY is not null && attachment.ScanDocument )
            {
                ShowAttachmentsWhichCannotBeOpened( new List<Attachment> { attachment } );
                return;
            }

            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = attachment.Filename
            };

            bool? fileSaveDialogResult = saveFileDialog.ShowDialog();
            // ShowDialog returns a nullable bool; null or false both mean the user cancelled.
            if ( !fileSaveDialogResult.HasValue || !fileSaveDialogResult.Value )
            {
                return;
            }

            await SaveAttachmentToLocation( attachment, saveFileDialog.FileName );
        }

        private async Task SaveAttachmentToLocation( Attachment attachment, string fileName )
        {
            // Empty attachments are rejected before any file is created, with a warning naming the
            // attachment.
            if ( attachment.FileSize == 0 )
            {
                SynMessageBox.Show( $"Nepodarilo sa uložiť prílohu {attachment.Filename}, pretože nemá žiadny obsah.", "Chyba", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning );
                return;
            }

            // Catching here keeps one failed copy from stopping the loop over the remaining
            // attachments.
            try
            {
                await _attachmentDataService.CopyAttachmentIntoFileSystem( attachment, fileName );
            }
            catch ( Exception ex )
            {
                _log.Error( $"Failed to save attachment to location {fileName}", ex );
                SynMessageBox.Show( $"Nepodarilo sa uložiť prílohu {fileName} na disk.", "Chyba", SynMessageBoxButtons.OK, SynMessageBoxIcons.Error );
            }
        }

        private static bool SelectDirectory( out string? selectedDirectory )
        {
            using var folderDialog = new FolderBrowserDialog
            {
                ShowNewFolderButton = true
            };

            if ( folderDialog.ShowDialog() == DialogResult.OK )
            {
                // The subfolder is appended to the chosen folder but not created here.
                selectedDirectory = Path.Combine( folderDialog.SelectedPath, "WeldCalTool" );
                return true;
            }

            selectedDirectory = null;
            return false;

        }

        private static bool IsInsideDirectory( string directory, string path )
        {
            try
            {
                // The trailing separator stops a sibling such as C:\out2 from matching base
                // C:\out. For example, C:\out\WeldCalTool\..\x.pdf resolves to C:\out\x.pdf and
                // fails the prefix test. The comparison ignores case.
                var basePath = Path.GetFullPath( directory ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
                return Path.GetFullPath( path ).StartsWith( basePath, StringComparison.OrdinalIgnoreCase );
            }
            catch ( Exception )
            {
                // Paths that GetFullPath cannot resolve, such as those with invalid characters,
                // count as outside.
                return false;
            }
        }

        private static List<Attachment> GetAttachmentsWhichCanBeOpened( List<Attachment> attachments )
        {
            // The second ScanDocument test is redundant, so this keeps non-scan items, plus all
            // items when the setting is null.
            return attachments
                .Where( a => !a.ScanDocument || ( a.ScanDocument && ApplicationConfig.PATH_TO_TEMPORARY_FILES_DIRECTORY is null ) )
                .ToList();
        }

        private static List<Attachment>? GetAttachmentsWhichCannotBeOpened( List<Attachment> attachments )
        {
            if ( ApplicationConfig.PATH_TO_TEMPORARY_FILES_DIRECTORY is null )
            {
                return null;
            }

            return attachments
                .Where( a => a.ScanDocument )
                .ToList();
        }

        private static void ShowAttachmentsWhichCannotBeOpened( List<Attachment> attachments )
        {
            // Lists filenames one per line under a single warning.
            var attachmentsAsString = string.Join( Environment.NewLine, attachments.Select( a => a.Filename ) );
            SynMessageBox.Show( string.Concat( "Nasledujúce prílohy nie je možné uložiť:", Environment.NewLine, attachmentsAsString ),
                 "Upozornenie", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning );
        }

    }

}
