/*
 * Handles the main window's document pages in the AvalonDock pane, the Word attachments for the
 * open client, and the commands that create, open and close a Mandant. The open client and its
 * year-end are held in WpSingleton.Instance, and most handlers read that shared state. CanExecute
 * handlers enable the attachment commands only for an open, non-preset Mandant, and close only
 * while one is open. Create and open both ask ConfirmMandantSwitch first, then show a modal
 * dialog, and finish through OpenJahresabschluss with the chosen year-end id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using AvalonDock;

using MinoTia;

using GarlaLio;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.WordReports;
using GarlaLio.Windows;

using Holders;
using DocumentContent = AvalonDock.DocumentContent;

namespace GarlaLio
{
    internal partial class MainWindow : Window
    {
        #region Schließen

        /*
         *  Die folgenden Funktionen behandeln das Schließen von Dokumenten
         */

        public WpBasicPage ActivePage =>
            GetWpBasicPageFromDocumentContent(this.wpCustomerDocuments.SelectedItem as DocumentContent);

        #region Kommandos

        /// <summary>
        /// Scans the pane's items in order for a page whose WpDocument has the same Id as
        /// wpCurrentDocument, which must not be null. It returns true on the first match even when
        /// bActivate is false, so it can serve as a plain "is this document open" check.
        /// </summary>
        private bool TryActivatePage(WpDocument wpCurrentDocument, bool bActivate)
        {
            foreach (var content in this.wpCustomerDocuments.Items)
            {
                var dc = content as DocumentContent;

                if (dc is null) continue;

                var dcWpBasicPage = GetWpBasicPageFromDocumentContent(dc);

                // Pages without a document cannot match and are skipped rather than failing the Id
                // comparison.
                if (dcWpBasicPage?.WpDocument is null) continue;

                if (dcWpBasicPage.WpDocument.Id != wpCurrentDocument.Id)
                    continue;

                if (bActivate)
                {
                    // When the matching content is already selected, WPF is asked to re-query
                    // every command's CanExecute before Activate runs.
                    if (dc.IsSelected)
                        CommandManager.InvalidateRequerySuggested();

                    dc.Activate();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns only DocumentContent items whose content is a WpBasicPage, in pane order; an
        /// empty pane gives an empty list, not null.
        /// </summary>
        private List<WpBasicPage> GetOpenPages()
        {
            return this.wpCustomerDocuments.Items
                .OfType<DocumentContent>()
                .Where(d => d.Content is WpBasicPage)
                .Select(d => d.Content as WpBasicPage)!
                .ToList();
        }

        /// <summary>
        /// Gives null for a null content holder, null content or content of another type, so
        /// ActivePage is null when nothing usable is selected.
        /// </summary>
        private static WpBasicPage? GetWpBasicPageFromDocumentContent(DocumentContent? dc)
        {
            if (dc is not null &&
                dc.Content is not null &&
                dc.Content is WpBasicPage cPg) return cPg;

            return null;
        }

        private void CreateAttachment(JapAttachmentManager.JapAttachmentType attachmentType)
        {
            // Only these two types have a title; any other type returns at the next line before
            // anything is created or opened.
            var attachmentTitle = attachmentType switch
                                  {
                                      JapAttachmentManager.JapAttachmentType.ManagementLetter             => "Management Letter",
                                      JapAttachmentManager.JapAttachmentType.NotesTheFollowingInspections => "Hinweise für Folgeprüfungen",
                                      _                                                                   => null
                                  };

            if (attachmentTitle is null) return;

            var    japManager     = new JapAttachmentManager(WpSingleton.Instance.CurrentJahresabschluss);
            // The folder and title are joined with no separator added, e.g. AttachmentFolder plus
            // "Management Letter.docx".
            string attachmentName = string.Concat(japManager.AttachmentFolder, attachmentTitle, ".docx");

            var deleteAttachment = true;

            var japAttachment = japManager.GetAttachmentByType(attachmentType);

            // For a stored attachment its TempFilename is used instead. Answering Yes opens it
            // unchanged; No regenerates the report into that same file.
            if (japAttachment != null)
            {
                attachmentName = japAttachment.TempFilename;

                if (SynMessageBox.Show(
                            string.Concat("Es existiert bereits ein Datensatz von ",
                                          attachmentTitle,
                                          " für den Mandanten.\nWollen Sie den Datensatz einfach öffnen?"),
                            attachmentTitle,
                            SynMessageBoxButtons.YesNo,
                            SynMessageBoxIcons.Question)
                    == SynMessageBoxResult.Yes)
                    deleteAttachment = false;
            }
            else if (File.Exists(attachmentName))
            {
                File.Delete(attachmentName);
            }

            // The flag stays true unless the user chose to open an existing attachment unchanged;
            // then the report is generated into attachmentName.
            if (deleteAttachment)
                switch (attachmentType)
                {
                    case JapAttachmentManager.JapAttachmentType.ManagementLetter:

                        new GarlaLio.Reports.ManagementLetter(attachmentName).GenerateReport();

                        break;

                    case JapAttachmentManager.JapAttachmentType.NotesTheFollowingInspections:

                        new GarlaLio.Reports.HinweiseFuerFolgePruefung(attachmentName).GenerateReport();

                        break;
                }

            // The document is opened before the print question, so it is visible while the dialogs
            // below wait.
            var p = Process.Start(attachmentName);

            // Only a Yes here saves the attachment. The loop retries SaveAttachment until it
            // returns true or the user answers Yes to the print-done question; each No retries the
            // save.
            if (SynMessageBox.Show(
                        string.Concat(attachmentTitle, " zum Mandanten drucken?"),
                        attachmentTitle,
                        SynMessageBoxButtons.YesNo,
                        SynMessageBoxIcons.Question)
                == SynMessageBoxResult.Yes)
                while (!japManager.SaveAttachment(attachmentName, attachmentType))
                    if (SynMessageBox.Show(
                                "Bitte drucken Sie das Dokument für den Mandanten aus.\n\n" +
                                "Wurde der Prozess abgeschlossen? Selbst ausgewählte Drucker werden nicht berücksichtigt.",
                                attachmentTitle,
                                SynMessageBoxButtons.YesNo,
                                SynMessageBoxIcons.Information)
                        == SynMessageBoxResult.Yes)
                        break;
        }

        private void CreateManagementLetterExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.CreateAttachment(JapAttachmentManager.JapAttachmentType.ManagementLetter);
        }

        private void CreateHinweiseFolgepruefungenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.CreateAttachment(JapAttachmentManager.JapAttachmentType.NotesTheFollowingInspections);
        }

        /// <summary>
        /// The preset Mandant id marks a placeholder client, so attachments are offered only for a
        /// real, opened Mandant.
        /// </summary>
        private void CreateManagementLetter_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = WpSingleton.Instance.IsMandantOpened &&
                           !WpPresetGuid.Mandant.Equals(WpSingleton.Instance.CurrentMandant.Id);
        }

        /// <summary>
        /// Same rule as the Management Letter command.
        /// </summary>
        private void CreateHinweiseFolgepruefungen_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = WpSingleton.Instance.IsMandantOpened &&
                           !WpPresetGuid.Mandant.Equals(WpSingleton.Instance.CurrentMandant.Id);
        }

        private void CreateMandantExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // True means a Mandant is open and the user, told about unsaved data, did not confirm;
            // the command stops.
            if (this.ConfirmMandantSwitch()) return;

            // The dialog is modal; its result is read only after it closes.
            var cMandWindow = new CreateMandantWindow();
            var dResult     = cMandWindow.ShowDialog();

            // Only an explicit true dialog result continues; both false and null (window closed)
            // return, and so does a client the factory refused (no year-end was created).
            if (dResult != true || dResult == false || cMandWindow.SelectedJahresabschluss == null) return;

            // Opening the new year-end also opens its client.
            this.OpenJahresabschluss(cMandWindow.SelectedJahresabschluss.Id);
        }

        private void OpenMandantExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.ConfirmMandantSwitch()) return;

            // The frozen-mode parameter opens the dialog in FrozenMandant mode. Without a
            // parameter the dialog opens with no selection.
            var oMWindow = e != null && string.Equals(e.Parameter?.ToString(), AppText.CANCELLING_FROZEN_MODE)
                    ? new OpenMandantWindow(OpenMandantWindow.OpenMandantMode.FrozenMandant)
                    : new OpenMandantWindow(OpenMandantWindow.OpenMandantMode.NoSelection);
            var dResult = oMWindow.ShowDialog();

            // Only an explicit true result continues, as in the create handler.
            if (dResult != true || dResult == false) return;

            this.OpenJahresabschluss(oMWindow.SelectedJahresabschluss.Id);
        }

        /// <summary>
        /// Returns true when a Mandant is open and the user does not confirm the switch with OK;
        /// only the message text differs for the preset Mandant. The caller cancels on true.
        /// </summary>
        public bool ConfirmMandantSwitch()
        {
            // With no client open there is nothing to lose, so no prompt is shown and the caller
            // proceeds.
            if (!WpSingleton.Instance.IsMandantOpened) return false;

            SynMessageBoxResult result;
            // Besides the longer text, the preset Mandant's prompt uses the Information icon
            // instead of Question.
            if (WpPresetGuid.Mandant.Equals(WpSingleton.Instance.CurrentMandant.Id))
            {
                result = SynMessageBox.Show(
                                   "Bitte beachten Sie, dass die aktuellen Daten im System nicht gespeichert werden!\n\n" +
                                   "Klicken Sie auf \"Abbrechen\", um den Vorgang abzubrechen und Ihre Datensätze zu speichern",
                                   "Mandanten öffnen",
                                   SynMessageBoxButtons.OKCancel,
                                   SynMessageBoxIcons.Information
                                  );
            }
            else
            {
                result = SynMessageBox.Show(
                                   "Bitte beachten Sie, dass die aktuellen Daten im System NICHT gespeichert werden!",
                                   "Mandanten öffnen",
                                   SynMessageBoxButtons.OKCancel,
                                   SynMessageBoxIcons.Question
                                  );
            }

            // Cancel or closing the box counts as not confirmed, so the method returns true and
            // the caller stops.
            return result != SynMessageBoxResult.OK;
        }

        private void CloseMandantExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Any answer other than Yes leaves the client open and nothing saved.
            if (SynMessageBox.Show("Wollen Sie den aktuell geöffneten Mandanten schließen?", "Mandanten schließen",
                                   SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question) != SynMessageBoxResult.Yes) return;

            // Pages are saved first, while the closing client and year-end are still current in
            // the singleton.
            this.SaveAllPages(true);
            // The year-end is cleared before the Mandant, then the window refreshes against the
            // now empty state.
            WpSingleton.Instance.CurrentJahresabschluss = null;
            WpSingleton.Instance.CurrentMandant = null;
            this.RefreshAll();

            // The logo is shown again once no client is open.
            this.logoImage.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Closing is offered for any open Mandant, the preset one included.
        /// </summary>
        private void CloseMandant_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = WpSingleton.Instance.IsMandantOpened;
        }

        #endregion

        #endregion

        #region Vorlagenübersicht

        /// <summary>
        /// Opens the own-templates dialog modally; its result is not used.
        /// </summary>
        private void CreateOwnTemplateClick(object             sender, RoutedEventArgs e)
        {
            var eVorlWindow = new EigeneVorlagenWindow();

            eVorlWindow.ShowDialog();
        }

        #endregion
    }
}
