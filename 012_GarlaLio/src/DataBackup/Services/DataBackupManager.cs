using System;
using Microsoft.Win32;
using MinoTia;
using GarlaLio.Models;
using Jahresabschluss = GarlaLio.Models.Entities.Jahresabschluss;

namespace GarlaLio.DataBackup.Services
{
    /// <summary>
    /// Asks for the archive file and hands the work to DataBackup.DataBackupManager.
    /// </summary>
    public class DataBackupManager : IDataBackupManager
    {
        private const string ArchiveFilter = "wp-soft Archiv (*.zap)|*.zap";

        /// <summary>
        /// A cancelled file dialog calls cancel; a finished save, successful or not, calls closing.
        /// </summary>
        public void ShowSaveDb(Jahresabschluss jahresabschluss, Action cancel, Action closing)
        {
            var dialog = new SaveFileDialog { Filter = ArchiveFilter, DefaultExt = ".zap" };
            // ShowDialog returns a nullable bool; both null and false count as a cancel here.
            if (dialog.ShowDialog() != true)
            {
                cancel?.Invoke();
                return;
            }

            bool saved;
            // The backup manager is disposed before the message box appears, so the result is
            // shown only after it has been released.
            using (var backupManager = new DataBackup.DataBackupManager())
            {
                saved = backupManager.SaveDb(jahresabschluss, dialog.FileName);
            }
            ShowResult(saved, "Der Jahresabschluss wurde gesichert.", "Die Sicherung ist fehlgeschlagen.");
            // Runs whether the save succeeded or failed; only a cancelled dialog skips it.
            closing?.Invoke();
        }

        public void ShowLoadDb(Action closing)
        {
            var dialog = new OpenFileDialog { Filter = ArchiveFilter, CheckFileExists = true };
            if (dialog.ShowDialog() != true)
            {
                // Unlike ShowSaveDb, a cancelled open dialog calls no callback at all, not even
                // closing.
                return;
            }

            bool loaded;
            using (var backupManager = new DataBackup.DataBackupManager())
            {
                loaded = backupManager.LoadDb(dialog.FileName);
            }
            ShowResult(loaded, "Der Jahresabschluss wurde eingelesen.", "Das Einlesen ist fehlgeschlagen.");
            closing?.Invoke();
        }

        private static void ShowResult(bool success, string successText, string failureText)
        {
            // The success flag selects both the text and the icon: Info on success, Error on
            // failure.
            SynMessageBox.Show(success ? successText : failureText, "Datensicherung", SynMessageBoxButtons.OK,
                success ? SynMessageBoxIcons.Info : SynMessageBoxIcons.Error);
        }
    }
}
