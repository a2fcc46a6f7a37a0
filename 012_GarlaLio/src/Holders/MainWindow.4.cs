using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Collections;
using System.Linq;

using System.IO.Packaging;
using System.Windows.Media.TextFormatting;
using System.Windows.Media.Effects;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Runtime;

using AvalonDock;
using GarlaLio;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.DataAccess;
using GarlaLio.WpSettings;
using GarlaLio.Windows;
using GarlaLio.Windows.FreezingWindow;

using Holders;

namespace GarlaLio
{
    internal partial class MainWindow : Window
    {
        #region Closing
        /// <summary>
        /// Closes only the listed documents whose state is Unsaved; listed documents in any other
        /// state stay open. Documents are matched by IdDocument, not by reference.
        /// </summary>
        public void CloseDocumentsExcept(IList<WpDocument> documents)
        {
            try
            {
                // The ids are taken once here, so each pane item is checked against the id list
                // and not against the WpDocument objects.
                List<Guid> guids = documents.Select(item => item.IdDocument).ToList();
                Mouse.OverrideCursor = Cursors.Wait;
                List<DocumentContent> documentsToClose = new List<DocumentContent>();

                // Targets are first gathered into a separate list, because closing a
                // DocumentContent inside this loop would change wpCustomerDocuments.Items while it is
                // being enumerated.
                foreach (object obj in wpCustomerDocuments.Items)
                {
                    if (obj as DocumentContent != null)
                    {
                        DocumentContent activeDocument = (DocumentContent)(obj);
                        if (activeDocument.Content as WpBasicPage != null)
                        {
                            WpBasicPage activePage = activeDocument.Content as WpBasicPage;
                            if (activePage?.WpDocument?.DocumentState == WpDocumentState.Unsaved)
                            {
                                if (guids.Contains(activePage.WpDocument.IdDocument))
                                {
                                    documentsToClose.Add(activeDocument);
                                }
                            }
                        }
                    }
                }
                foreach (DocumentContent tmp in documentsToClose)
                {
                    // The result of Close is ignored, so a close that is refused leaves that
                    // document open without any notice.
                    bool nr = tmp.Close();
                }
            }
            finally
            {
                // Resets the wait cursor even when an exception is thrown, so the cursor is never
                // left as Wait.
                Mouse.OverrideCursor = null;
            }
        }

        public List<WpBasicPage> GetOpenPages2()
        {
            List<WpBasicPage> list = new List<WpBasicPage>();

            foreach (object obj in wpCustomerDocuments.Items)
            {
                if (obj as DocumentContent != null)
                {
                    DocumentContent activeDocument = (DocumentContent)(obj);
                    if (activeDocument.Content as WpBasicPage != null)
                    {
                        list.Add(activeDocument.Content as WpBasicPage);
                    }
                }

            }
            return list;
        }

        /// <summary>
        /// Pages with no WpDocument are left out, so the result can hold fewer entries than
        /// GetOpenPages2 returns.
        /// </summary>
        public List<WpDocument> GetOpenDocuments()
        {
            List<WpBasicPage> docs = GetOpenPages2();
            return docs.Where(x => x.WpDocument != null).Select(y => y.WpDocument).ToList();
        }
        /// <summary>
        /// notCurrent set to true leaves the active document out. This method does not close
        /// anything itself. It only asks once and stores the answer on every affected page, so
        /// their own close handling can use it without prompting again.
        /// </summary>
        private void CloseWpDocuments(bool notCurrent)
        {
            // The cast throws if the active document is set but is not a DocumentContent. A null
            // active document casts to null, so with notCurrent every document stays in the list.
            DocumentContent currentDocument = (DocumentContent)wpCustomerDocuments.Manager.ActiveDocument;
            List<DocumentContent> documents = wpCustomerDocuments.Manager.Documents.ToList();
            if (notCurrent)
            {
                documents = documents.Where(x => x != currentDocument).ToList();
            }

            List<WpBasicPage> allDockedAndUndoedWpBasicPages = documents
                .Select(item => item.Content as WpBasicPage).Where(item => item != null).ToList();

            // Only pages that report NeedSavingAndRecentlyClosedByFrameWindow go into the prompt.
            // If none do, no question is asked and no answer is set.
            List<WpBasicPage> saveWpBasicPages = allDockedAndUndoedWpBasicPages
                .Where(item => item.NeedSavingAndRecentlyClosedByFrameWindow)
                .ToList();

            if (allDockedAndUndoedWpBasicPages.Count > 0)
            {
                if (saveWpBasicPages.Count > 0)
                {
                    SynMessageBoxResult result = SynMessageBox.Show(saveWpBasicPages);
                    switch (result)
                    {
                        // Cancel returns before any answer is stored, so the pages keep whatever
                        // BeforeClosingAnswerToPropose they had before.
                        case SynMessageBoxResult.Cancel:
                            return;
                        case SynMessageBoxResult.Yes:
                            // The answer is written to every page in the set, including pages that
                            // did not need saving and were not shown in the prompt.
                            foreach (WpBasicPage wpBasicPage in allDockedAndUndoedWpBasicPages)
                            {
                                wpBasicPage.BeforeClosingAnswerToPropose = WpBasicPage.BeforeClosingAnswer.Yes;
                            }
                            break;
                        case SynMessageBoxResult.No:
                            foreach (WpBasicPage wpBasicPage in allDockedAndUndoedWpBasicPages)
                            {
                                wpBasicPage.BeforeClosingAnswerToPropose = WpBasicPage.BeforeClosingAnswer.No;
                            }
                            break;
                        // Unknown maps to NoRepeatForRestOfCloseAction and not to a plain No.
                        case SynMessageBoxResult.Unknown:
                            foreach (WpBasicPage wpBasicPage in allDockedAndUndoedWpBasicPages)
                            {
                                wpBasicPage.BeforeClosingAnswerToPropose = WpBasicPage.BeforeClosingAnswer.NoRepeatForRestOfCloseAction;
                            }
                            break;
                    }
                }
            }
        }
        public void CloseAllWpDocumentsButThisExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CloseWpDocuments(true);
        }
        public void CloseAllWpDocumentsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            CloseWpDocuments(false);
        }
        #endregion Closing
        #region toolBarFile
        private void SaveActiveDocumentClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                WpBasicPage current = ActivePage;
                current?.Save();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        private void PrintActiveDocumentClick(object sender, RoutedEventArgs e)
        {
            WpBasicPage current = ActivePage;
            current?.Print();
        }
        private void InfoClick(object sender, RoutedEventArgs e)
        {
            AboutDialog aboutDialog = new AboutDialog();
            aboutDialog.VersionLaufendeEntwicklung = _wpFrameWindow.VersionLaufendeEntwicklung;
            if (_wpFrameWindow.UpdateTimestampRemindedMinorVersion != null)
                aboutDialog.UpdateTimestampRemindedMinorVersion = _wpFrameWindow.UpdateTimestampRemindedMinorVersion.Value;

            aboutDialog.ShowDialog();
        }
        private void DatentransferClick(object sender, RoutedEventArgs e)
        {
            // A true result from the confirmation cancels the transfer; a false result lets it go
            // on.
            if (ConfirmMandantSwitch()) return;

            WpSettingsManager settingsManager = WpSettingsManager.GetWpSettingsManager();

            if (!new EmailManagementSettings(settingsManager.GetSetting(GlobalStrings.Setting_EmailProgram,
                GlobalStrings.Setting_Procedure)).IsManagementManual)
            {
                FreezingWindow freezingWindow = new FreezingWindow(WindowMode.Location);
                FreezingWindowViewModel freezingWindowVM =
                    new FreezingWindowViewModel(freezingWindow, WpOutlookOps.Current.LocationCode, GlobalStrings.Location_Outlook_Import,
                        GlobalStrings.Message_ClosingWords_OutlookImport);
                freezingWindow.DataContext = freezingWindowVM;
                bool? boolDialog = freezingWindow.ShowDialog();
                // Closing the dialog without a result (null) is treated the same as declining, so
                // only an explicit true continues.
                if (boolDialog == null || boolDialog == false) return;
            }

            // The import is blocked while Outlook is running, and this check runs even when email
            // management is manual.
            if (WpOutlookOps.Current.CheckIsOutlookRunning())
            {
                SynMessageBox.Show(GlobalStrings.Message_UnableToImportDataDueToRunningOutlook,
                    GlobalStrings.MessageTitle_UnableToImport, MessageBoxButton.OK, SynMessageBoxIcons.Warning);
                return;
            }

            DatentransferWindow datenTransferWindow = new DatentransferWindow();
            bool? dialog = datenTransferWindow.ShowDialog();
        }

        private List<IConfirmable> FindConfirmables()
        {
            // Disabled controls are removed, so confirmation marks never change on fields the user
            // cannot edit.
            List<IConfirmable> confirmables = UIHelper.FindLogicalChildren<Control>(ActivePage).OfType<IConfirmable>().ToList();
            confirmables.RemoveAll(x => !((Control)x).IsEnabled);
            return confirmables;
        }

        private List<SynRichTextBox> FindRichTextBoxes()
        {
            // The exact type check leaves out subclasses of SynRichTextBox that
            // FindLogicalChildren would also return.
            return UIHelper.FindLogicalChildren<SynRichTextBox>(ActivePage).Where(x => x.GetType() == typeof(SynRichTextBox)).ToList();
        }

        private void ConfirmCurrentClick(object sender, RoutedEventArgs e)
        {
            if(CheckEditMode() == false) return;
            // Only the confirmable under the mouse pointer is toggled; if the pointer is over none
            // of them, nothing changes.
            IConfirmable confirmable = FindConfirmables().FirstOrDefault(x => x.IsMouseOver);
            if (confirmable != null)
            {
                // Confirmed is converted to an int, so a value of 0 becomes true and any other
                // value becomes false.
                confirmable.Confirmed = Convert.ToInt32(confirmable.Confirmed) == 0 ? true : false;
                ActivePage.UpdateLayout();
            }
        }

        private void ConfirmAnyClick(object sender, RoutedEventArgs e)
        {
            if (CheckEditMode())
            {
                // Each field is flipped on its own and not set to one shared value, so fields that
                // were mixed before stay mixed after.
                FindConfirmables().ForEach(x => x.Confirmed = Convert.ToInt32(x.Confirmed) == 0);
                ActivePage.UpdateLayout();
            }
        }
        #endregion toolBarFile
        private void StartLicenseCheckMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LicenseManager.StartLicenseCheck();
        }
    }
}
