/*
 * Handles the main window's document tabs and toolbar actions. Open pages are collected from the
 * docking pane's items and keep only entries whose content is a WpBasicPage. Closing several tabs
 * asks one save question, writes the answer onto each page, and only then closes the tabs, so each
 * page's own close handling reads the stored answer. The confirmation buttons toggle
 * NeedsConfirmation on enabled IConfirmable controls inside ActivePage, and Save and Print pass
 * the request to the active page when there is one.
 */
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

        public List<WpBasicPage> GetOpenPages2()
        {
            List<WpBasicPage> list = new List<WpBasicPage>();

            // Items can hold entries other than DocumentContent, and a DocumentContent can hold
            // other content, so both type checks are needed before a page is added.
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

        public List<WpDocument> GetOpenDocuments()
        {
            List<WpBasicPage> docs = GetOpenPages2();
            // Pages that have no WpDocument are dropped, so the result can be shorter than the
            // list of open pages.
            return docs.Where(x => x.WpDocument != null).Select(y => y.WpDocument).ToList();
        }
        /// <summary>
        /// notCurrent set to true leaves the active document out. It asks once and stores the
        /// answer on every affected page, so their own close handling (DockManagerDocumentClosing)
        /// uses it without prompting again, then closes the documents.
        /// </summary>
        private void CloseWpDocuments(bool notCurrent)
        {
            // The active document is read before any filtering, so the notCurrent branch can leave
            // it out by comparing references.
            DocumentContent currentDocument = (DocumentContent)wpCustomerDocuments.Manager.ActiveDocument;
            List<DocumentContent> documents = wpCustomerDocuments.Manager.Documents.ToList();
            if (notCurrent)
            {
                documents = documents.Where(x => x != currentDocument).ToList();
            }

            // Documents whose content is not a WpBasicPage get no answer, but they are still
            // closed at the end.
            List<WpBasicPage> allDockedAndUndoedWpBasicPages = documents
                .Select(item => item.Content as WpBasicPage).Where(item => item != null).ToList();

            // Only pages that report ShouldAskForSave (unsaved changes) go into the prompt.
            // If none do, no question is asked and no answer is set.
            List<WpBasicPage> saveWpBasicPages = allDockedAndUndoedWpBasicPages
                .Where(item => item.ShouldAskForSave)
                .ToList();

            if (allDockedAndUndoedWpBasicPages.Count > 0)
            {
                if (saveWpBasicPages.Count > 0)
                {
                    SynMessageBoxResult result = WpMessages.ShowSaveChangesDialog(saveWpBasicPages);
                    switch (result)
                    {
                        // Cancel returns before any answer is stored, so the pages keep whatever
                        // BeforeClosing answer they had before.
                        case SynMessageBoxResult.Cancel:
                            return;
                        case SynMessageBoxResult.Yes:
                            // The answer goes to every page in the list, including those that had
                            // no unsaved changes and were left out of the dialog.
                            foreach (WpBasicPage wpBasicPage in allDockedAndUndoedWpBasicPages)
                            {
                                wpBasicPage.BeforeClosing = WpBasicPage.BeforeClosingAnswer.Save;
                            }
                            break;
                        case SynMessageBoxResult.No:
                            foreach (WpBasicPage wpBasicPage in allDockedAndUndoedWpBasicPages)
                            {
                                wpBasicPage.BeforeClosing = WpBasicPage.BeforeClosingAnswer.DontSave;
                            }
                            break;
                        // Unknown (the dialog closed without a button) stores DontSave, like No.
                        case SynMessageBoxResult.Unknown:
                            foreach (WpBasicPage wpBasicPage in allDockedAndUndoedWpBasicPages)
                            {
                                wpBasicPage.BeforeClosing = WpBasicPage.BeforeClosingAnswer.DontSave;
                            }
                            break;
                    }
                }
            }
            // Closing runs after the answers are stored, and it also runs when no page had unsaved
            // changes and no question was asked.
            documents.ForEach(document => document.Close());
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

        private List<IConfirmable> FindConfirmables()
        {
            // Only logical children that are Controls and implement IConfirmable are kept, so the
            // later casts back to Control hold.
            List<IConfirmable> confirmables = UIHelper.FindLogicalChildren<Control>(ActivePage).OfType<IConfirmable>().ToList();
            // Disabled controls are removed, so neither confirmation button changes them.
            confirmables.RemoveAll(x => !((Control)x).IsEnabled);
            return confirmables;
        }

        private List<SynRichTextBox> FindRichTextBoxes()
        {
            // The exact type check leaves out controls of classes derived from SynRichTextBox.
            return UIHelper.FindLogicalChildren<SynRichTextBox>(ActivePage).Where(x => x.GetType() == typeof(SynRichTextBox)).ToList();
        }
        private void InfoClick(object sender, RoutedEventArgs e)
        {
            // The dialog fills in the version, the database version and the data folder itself.
            AboutDialog aboutDialog = new AboutDialog();
            aboutDialog.ShowDialog();
        }
        private void ConfirmCurrentClick(object sender, RoutedEventArgs e)
        {
            // When CheckEditMode returns false, the toggle is skipped and nothing is changed.
            if(CheckEditMode() == false) return;
            // The target is the first enabled confirmable that is under the mouse pointer; if
            // there is none, nothing happens.
            IConfirmable confirmable = FindConfirmables().FirstOrDefault(x => ((Control)x).IsMouseOver);
            if (confirmable != null)
            {
                // NeedsConfirmation is converted to an int, so a value of 0 becomes true and any
                // other value becomes false.
                confirmable.NeedsConfirmation = Convert.ToInt32(confirmable.NeedsConfirmation) == 0 ? true : false;
                // Forces a layout pass so the page shows the new state at once.
                ActivePage.UpdateLayout();
            }
        }

        private void ConfirmAnyClick(object sender, RoutedEventArgs e)
        {
            if (CheckEditMode())
            {
                // Each control is flipped on its own, so mixed states stay mixed. For example, one
                // control at false converts to 0 and becomes true, while another at true converts
                // to 1 and becomes false.
                FindConfirmables().ForEach(x => x.NeedsConfirmation = Convert.ToInt32(x.NeedsConfirmation) == 0);
                ActivePage.UpdateLayout();
            }
        }
        #endregion toolBarFile
        private void StartLicenseCheckMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LicenseManager.StartLicenseCheck();
        }
        private void SaveActiveDocumentClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor is set for the whole save, and the finally block restores the
                // normal cursor even if SavePage throws.
                Mouse.OverrideCursor = Cursors.Wait;

                WpBasicPage current = ActivePage;
                // When no page is active, the save is skipped.
                current?.SavePage();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        private void PrintActiveDocumentClick(object sender, RoutedEventArgs e)
        {
            WpBasicPage current = ActivePage;
            // Unlike saving, printing does not show a wait cursor, and nothing is printed when no
            // page is active.
            current?.PrintPage();
        }
    }
}
