/*
 * Runs the copy step of the data-transfer dialog and keeps the dialog's check boxes and options in
 * step with it. TransferDocuments copies documents through a DataTransferManager whose status
 * events are marshalled to the UI thread. When the background worker finishes, a success message
 * is shown unless the progress window was flagged as a warning. Document check boxes are found by
 * a Tag holding a Guid hash code, and their DataContext supplies the DocumentItem that the
 * selection helpers split into missing legacy entries and present documents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Newtonsoft.Json;
using MinoTia;
using ThemedMessageBox = MinoTia.SynMessageBox;
using GarlaLio.DataTransfer;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für DatentransferWindow.xaml
    /// </summary>
    public partial class DatentransferWindow : Window
    {
        /// <summary>
        /// Once the worker finishes, the progress window is allowed to close, and any success
        /// message uses the elapsed time since the main window's StartTime.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressWindow.CanClose = true;

            // The application's main window, not this dialog (GetWindow on a window returns itself).
            var mainWindow = MainWindow.Instance;
            // A failed transfer has marked the progress window as a warning (in the handler that
            // runs before this one), so no success is reported for it.
            if (mainWindow != null && !progressWindow.IsLabelWarning)
            {
                DateTime dt = DateTime.Now;
                // The interval runs from the main window's StartTime, not from the start of this
                // transfer. Example: a StartTime of 10:00:00 and a current time of 10:02:15 prints
                // as 00:02:15 plus fractional seconds.
                TimeSpan executionTime = DateTime.Now - mainWindow.StartTime;
                ThemedMessageBox.Show(
                    $"Datentransfer erfolgreich.{Environment.NewLine}Transfervorgang am {dt.ToShortDateString()} um {dt.ToShortTimeString()}{Environment.NewLine}Gesamt in {executionTime}");
            }

            ((BackgroundWorker) sender).RunWorkerCompleted -= worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Returns true when nothing failed and false when at least one copy failed. The targets
        /// come from transferTargetList if given, otherwise from defaultTargets.
        /// </summary>
        private bool TransferDocuments(
            List<DataTransferTarget>? transferTargetList,
            List<WpDocument>? allWpDocumentsForTransfer,
            List<LegacyDocumentInfo>? legacyDocumentInfoList,
            List<WpDocument>? wpDocumentsForTransfer,
            DbTransferInfo.TransferMode transferMode)
        {
            var abortTransfer = false;
            var checkTransferList = defaultTargets;
            if (transferTargetList != null)
            {
                checkTransferList = transferTargetList;
            }

            // The status handler is attached before any copy starts, so progress from every call
            // reaches the dialog.
            var dtm = new DataTransferManager(IsCompleteTransferMode);
            dtm.TransferStatusChanged += dtm_TransferStatusChanged;

            if (checkTransferList == null)
            {
                // CopyDocuments returns true on success, so its result is negated into the
                // abort flag.
                abortTransfer = dtm.CopyDocuments
                        (new DbTransferInfo(database.DbType, CurrentAnnualStatement, legacyDocuments,
                            legacyDocumentInfoList, PreviousAnnualStatement, wpDocumentsForTransfer, transferMode,
                            FirstTabSelectAll, IncludeAttachments))
                        == false; // false => abort!
            }
            else
            {
                // If targets exist but the document list is null or empty, nothing is copied and
                // the method returns true.
                if ((allWpDocumentsForTransfer != null) &&
                    (allWpDocumentsForTransfer.Count > 0))
                {
                    // Each pass takes the first entry and removes it at the end. Because the list
                    // is passed by reference, the caller's list is empty afterwards.
                    while (allWpDocumentsForTransfer.Count > 0)
                    {
                        var wpDocumentEntry = allWpDocumentsForTransfer.First();

                        progressWindow.AddMessage(
                            string.Format("{0} - {1}", StatusBarStrings.LABEL_FILES_PROGRESS, wpDocumentEntry.Name),
                            true);

                        var transferDone = false;
                        // transferDone keeps only the result of the last target copied. With an
                        // empty target list it stays false, and the document is reported as
                        // failed.
                        foreach (var transferTargetEntry in checkTransferList)
                        {
                            transferDone = dtm.CopyDocumentValue(
                                CurrentAnnualStatement, PreviousAnnualStatement,
                                wpDocumentEntry, transferTargetEntry.PersistenceId,
                                transferTargetEntry.ContextId,
                                transferTargetEntry.TargetValue);
                        }

                        if (transferDone)
                        {
                            progressWindow.AddMessage(
                                string.Format("{0} - {1} {2}", StatusBarStrings.LABEL_FILES_PROGRESS,
                                    wpDocumentEntry.Name, StatusBarStrings.LABEL_FILES_DONE),
                                true);
                        }
                        else
                        {
                            progressWindow.AddMessage(
                                string.Format("{0} - {1} {2}", StatusBarStrings.LABEL_FILES_PROGRESS,
                                    wpDocumentEntry.Name, StatusBarStrings.LABEL_FILES_FAILED));
                            // A failure sets the abort flag but does not stop the loop, so the
                            // remaining documents are still attempted.
                            if (!abortTransfer)
                            {
                                abortTransfer = true;
                            }
                        }

                        allWpDocumentsForTransfer.Remove(wpDocumentEntry);
                    }
                }
            }

            dtm = null;
            allWpDocumentsForTransfer = null;

            GC.Collect();

            // Inverts the abort flag so that true means success, matching CopyDocuments.
            return abortTransfer == false; // false => abort!
        }

        public void dtm_TransferStatusChanged(object sender, TransferStatusEventArgs e)
        {
            // Dispatcher.Invoke runs the closure on the dialog's UI thread and blocks the raising
            // thread until it finishes. The closure carries the event args and this window.
            Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                new Action(new StatusEventClosure { StatusArgs = e, Owner = this }.OnTransferStatus));
        }

        private void CompleteTransferModeCheckBox_OnChecked(object sender, RoutedEventArgs e)
        {
            var currentCheckBox = sender as CheckBox;
            if (currentCheckBox != null)
            {
                if (currentCheckBox.IsChecked != null)
                {
                    if ((bool) currentCheckBox.IsChecked)
                    {
                        // Complete mode needs confirmation. On Yes it turns on, disables the text
                        // box and sets SkipExisting. On No the box is reset, and setting IsChecked
                        // to false raises its Unchecked event.
                        SynMessageBoxResult result =
                            ThemedMessageBox.Show(
                                WpSoftStrings.DIALOG_CAPTION_COMPLETE_TRANSFER_MODE_CONFIRMED,
                                WpSoftStrings.DIALOG_MESSAGE_COMPLETE_TRANSFER_MODE_CONFIRMED,
                                SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Stop);
                        if (result == SynMessageBoxResult.Yes)
                        {
                            completeMode = true;
                            completeTransferTextBox.IsEnabled = false;
                            SkipExisting = true;
                        }
                        else
                        {
                            completeMode = false;
                            currentCheckBox.IsChecked = false;
                            completeTransferTextBox.IsEnabled = true;
                            SkipExisting = false;
                        }
                    }
                }
            }
        }

        private void CompleteTransferModeCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Only the flag is cleared here; the text box state and SkipExisting are left as they
            // are.
            completeMode = false;
        }

        private CheckBox? FindCheckBoxById(Guid fileGuid)
        {
            // A check box matches when its Tag parses as an int equal to the Guid's hash code.
            // FirstOrDefault yields null when none matches.
            var result = UIHelper.FindLogicalChildren<CheckBox>(this).FirstOrDefault(
                cb => int.TryParse(cb.Tag.ToString(), out int i) && i == fileGuid.GetHashCode());
            return result;
        }

        private List<CheckBox> FindCheckBoxesById(Guid fileGuid)
        {
            // Same matching rule as FindCheckBoxById, but every matching check box is returned.
            var result = UIHelper.FindLogicalChildren<CheckBox>(this).Where(
                cb => int.TryParse(cb.Tag.ToString(), out int i) && i == fileGuid.GetHashCode()).ToList();
            return result;
        }

        private List<CheckBox> FindCheckBoxes(bool? isChecked = null)
        {
            IEnumerable<CheckBox> result;
            // With null, every check box is returned whatever its Tag. Otherwise only those with a
            // numeric Tag other than int.MaxValue and the requested state are returned. Example:
            // for true, a checked box tagged "42" is kept, and a box with a non-numeric tag is
            // not.
            if (isChecked == null)
            {
                result = UIHelper.FindLogicalChildren<CheckBox>(this).Select(cb => cb);
            }
            else
            {
                result = UIHelper.FindLogicalChildren<CheckBox>(this).
                    Where(cb => int.TryParse(cb.Tag.ToString(), out int i) && i != int.MaxValue &&
                                cb.IsChecked == isChecked).Select(cb => cb);
            }

            return result.ToList();
        }

        private List<LegacyDocumentInfo> ToLegacyDocumentInfos(List<DocumentItem> checkBoxInfos)
        {
            // Missing documents contribute their legacy info. Every logo entry in legacyDocuments
            // is appended whether or not it was selected.
            var result = checkBoxInfos.
                 Where(cbi => cbi.IsDocumentMissing).
                 Select(cbi => cbi.LegacyInfo).ToList();
            result.AddRange(
                legacyDocuments.Where(ldi => ldi.IsLogo));

            return result;
        }

        private List<WpDocument> GetSelectedDocuments(List<DocumentItem> checkBoxInfos)
        {
            // Returns the counterpart of ToLegacyDocumentInfos: the documents of items that are
            // not missing.
            List<WpDocument> wpDocumentList =
                checkBoxInfos.Where(cbi => !cbi.IsDocumentMissing).
                    Select(cbi => cbi.Document).ToList();

            return wpDocumentList;
        }

        private DocumentItem GetCheckBoxDocumentInfo(CheckBox checkBox)
        {
            // The as cast yields null when the DataContext is not a DocumentItem, and such nulls
            // pass into the selection lists.
            return checkBox.DataContext as DocumentItem;
        }

        /// <summary>
        /// The logo option follows its check box.
        /// </summary>
        private void HandleChangedLogoSettings()
        {
            // Comparing with true maps an indeterminate (null) state to false.
            LogoCheckBoxChecked = firstOptionCheckBox.IsChecked == true;
        }

        private List<DocumentItem> GetSelections(bool? isChecked = null)
        {
            var checkBoxes = FindCheckBoxes(isChecked);

            // Yields one entry per check box found, in the same order.
            var result = checkBoxes.Select(GetCheckBoxDocumentInfo).ToList();

            return result;
        }

        private List<DocumentItem> GetAllSelections()
        {
            bool? isChecked = null;

            return GetSelections(isChecked);
        }

        private List<DocumentItem> GetInitialSelections()
        {
            bool? isChecked = true;
            // With preSelectAll every check box counts; otherwise only checked boxes with numeric
            // tags count.
            if (preSelectAll)
            {
                isChecked = null;
            }

            return GetSelections(isChecked);
        }

        private void LogoCheckBox_OnChecked(object sender, RoutedEventArgs e)
        {
            var currentCheckBox = sender as CheckBox;
            if (currentCheckBox != null)
            {
                if (currentCheckBox.IsChecked != null)
                {
                    if ((bool) currentCheckBox.IsChecked)
                    {
                        // The dialog only informs the user; its result is not used to change any
                        // setting.
                        SynMessageBoxResult checkBoxesRelocatedDonotDelete =
                            ThemedMessageBox.Show(
                                WpSoftStrings.DIALOG_CAPTION_LOGO_FILES_IN_DMS_RESOURCE,
                                WpSoftStrings.DIALOG_MESSAGE_LOGO_FILES_IN_DMS_RESOURCE);
                    }
                }

                // The logo setting is read from firstOptionCheckBox, not from the sender, so it is
                // refreshed whenever the sender is a check box.
                HandleChangedLogoSettings();
            }
        }

        private void GrundsatzfragenCheckBox_OnChecked(object sender, RoutedEventArgs e)
        {
            var currentCheckBox = sender as CheckBox;
            if (currentCheckBox != null)
            {
                if (currentCheckBox.IsChecked != null)
                {
                    if ((bool) currentCheckBox.IsChecked)
                    {
                        // Checking this box shows an information message. The logo setting below
                        // is then refreshed from firstOptionCheckBox, as in
                        // LogoCheckBox_OnChecked.
                        ThemedMessageBox.Show(
                            WpSoftStrings.DIALOG_CAPTION_GRUNDSAETZE_FILES_IN_DMS_RESOURCE,
                            WpSoftStrings.DIALOG_MESSAGE_GRUNDSAETZE_FILES_IN_DMS_RESOURCE);
                    }
                }

                HandleChangedLogoSettings();
            }
        }
    }
}
