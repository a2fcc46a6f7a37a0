/*
 * Handles the start of a data transfer from this window. Start_Click asks the user about a backup
 * of the EO database and collects the documents to transfer into a StartClickState. It then hands
 * the work to a BackgroundWorker while a modal progress window is shown. In complete-transfer mode
 * it first finds or creates the target year-end and, when SkipExisting is set or a debugger is
 * attached, clones year-end data through DataTransferManager. Jahresabschlußservice supplies the
 * handler's database reads and writes, opening a fresh WpSoftDatabase connection per call, and the
 * StartClickState instance carries the data the worker callbacks use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using GarlaLio.DataAccess;
using GarlaLio.DataTransfer;
using MessageDialog = MinoTia.SynMessageBox;
using MessageDialogButton = MinoTia.SynMessageBoxButtons;
using MinoTia;
using GarlaLio.DataTransfer.Structures;
using CommonServiceLocator;
using GarlaLio.Helpers;
using GarlaLio.Models;
using LinqToDB;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for DatentransferWindow.xaml
    /// </summary>
    public partial class DatentransferWindow : Window
    {

        /// <summary>
        /// Runs on the UI thread. It returns without any transfer when the user answers No to the
        /// backup question; otherwise it fills state, registers the pending documents and starts
        /// the worker. Mode stays Full unless SkipExisting switches it to Zm, and that mode is
        /// passed into every DbTransferInfo built below.
        /// </summary>
        private void Start_Click(object sender, RoutedEventArgs e)
        {
            var state = new StartClickState();
            state.Owner = this;
            state.Mode = DbTransferInfo.TransferMode.Full;
            if (SkipExisting) state.Mode = DbTransferInfo.TransferMode.Zm;
            SynMessageBoxResult answer;

            if (Common.DEBUG_MODE)
            {
                bool mandantenFehlen = false;
                StringBuilder mandanten = new StringBuilder("Mit der aktuellen Version des Deutschen Steuerberaterprogramms ist keine Verbindung zur jeweiligen Mandanten-Datenbank möglich, daher werden die folgenden Mandanten nicht in der DST-DE-Datenbank angelegt!");
                var jahresabschlüsse = Jahresabschlußservice.GetAllDSTJahresabschlüsse();
                // Sessions without a document are skipped; only those whose document has a non-empty
                // name in DocumentNames are listed as missing.
                foreach (DocumentSession jahresabschluss in jahresabschlüsse)
                {
                    var jahresabschlußId = jahresabschluss.WpDocumentId;
                    if (jahresabschlußId == null) continue;
                    string mandantenName;
                    // TryGetValue leaves mandantenName null when the id is not in DocumentNames,
                    // and IsNullOrEmpty then treats it like an empty name, so such sessions are
                    // not listed.
                    DocumentNames.TryGetValue(jahresabschlußId, out mandantenName);

                    if (!string.IsNullOrEmpty(mandantenName))
                    {
                        mandantenFehlen = true;
                        // Each name is appended as its own line, prefixed with a dash and ended
                        // with CRLF.
                        mandanten.Append("-").Append(mandantenName).Append("\r\n");
                    }
                }
                if (mandantenFehlen)
                {
                    var s = MessageDialog.Show(mandanten.ToString(),"Fehlende Mandanten",MessageDialogButton.OK,SynMessageBoxIcons.EmbeddedImage);
                    if (s == SynMessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }
            // In debug mode the backup question depends on the source. For Documents it checks
            // whether any default target passes IsTransferTargetAllowed and asks differently if
            // none does. Other sources get the question about choosing the target manually.
            if (Common.DEBUG_MODE)
            {
                if (transferSource == TransferSource.Documents)
                {
                    DataTransferTarget adb;
                    adb = defaultTargets.FirstOrDefault(DelegateCache.Instance.IsTransferTargetAllowed);
                    if (adb != null)
                    {
                        answer = MessageDialog.Show("Soll eine Sicherung der EO Datenbank angelegt werden?",
                            "Sicherung der EO Datenbank starten", MessageDialogButton.YesNo, SynMessageBoxIcons.Question);
                    }
                    else
                    {
                        answer = MessageDialog.Show(
                            "Es wurde kein Sicherungsziel für die Sicherung der EO Datenbank gefunden! Soll das Sicherungsziel erzeugt werden?",
                            "Sicherung der EO Datenbank starten", MessageDialogButton.YesNo, SynMessageBoxIcons.Stop);
                    }
                }
                else
                {
                    answer = MessageDialog.Show(
                    "Es wurde kein Sicherungsziel für die Datensicherung der EO Datenbank in den Sicherungszielen gefunden. Soll das Ziel der Sicherung manuell ausgewählt werden?",
                    "Sicherung der EO Datenbank", MessageDialogButton.YesNo, SynMessageBoxIcons.Stop);
                }
            }
            else
            {
                answer = MessageDialog.Show(
                    "Soll eine Sicherung der EO Datenbank angelegt werden, bevor Belege hinzugefügt werden?",
                    "Sicherung der EO Datenbank starten", MessageDialogButton.YesNo, SynMessageBoxIcons.Question);
            }

            // The answer is stored in LastCopyAnswer before the No branch returns, so it is
            // recorded even when the transfer is not started.
            LastCopyAnswer = answer;
            if (answer == SynMessageBoxResult.No)
            {
                // For these two sources, the checkboxes selected by IsCheckBoxNullableTrue are
                // passed to SetCheckBoxNullable before leaving.
                if (transferSource == TransferSource.Dokumentenmappe || transferSource == TransferSource.LVA)
                {
                    var cboxDoRFormular = UIHelper.FindLogicalChildren<CheckBox>(this)
                        .Where(DelegateCache.Instance.IsCheckBoxNullableTrue).ToList();
                    cboxDoRFormular.ForEach(DelegateCache.Instance.SetCheckBoxNullable);
                }

                return;

            }
            // counter becomes the progress bar maximum. It is the selected documents (debug mode
            // only, when not preselecting all) plus the legacy documents added further down; for
            // example, 3 selected and 5 legacy documents give a range of 0 to 8.
            var counter = 0;
            List<DocumentItem> localSelectedDateien = null;
            state.SelectedDocuments = null;
            if (Common.DEBUG_MODE && !preSelectAll)
            {
                localSelectedDateien = GetSelections(true);
                state.SelectedDocuments = GetSelectedDocuments(localSelectedDateien);
                counter += state.SelectedDocuments.Count;
            }

            if (IsCompleteTransferMode)
            {
                // An existing equivalent year-end is reused. Otherwise one is created at FromJAP's
                // Stichtag, either for a new mandant named by the text box or for the mandant
                // already matched, and it gets FromJAP's Kontenrahmen and Rechtsform.
                var jahresabschluss = EquivalentToJap;
                if (jahresabschluss == null)
                {
                    if (EquivalentToMandant == null)
                    {
                        string mandantName = completeTransferTextBox.Text;
                        DateTime? stichtag = FromJAP.Stichtag;
                        // Stichtag.Value throws InvalidOperationException if FromJAP has no
                        // Stichtag.
                        jahresabschluss = MandantFactory.CreateMandantWithJahresabschluss(mandantName, stichtag.Value, true, false);
                    }
                    else
                    {
                        Mandant selectedMandant = EquivalentToMandant;
                        DateTime? stichtag = FromJAP.Stichtag;
                        jahresabschluss = MandantFactory.CreateJahresabschluss(selectedMandant, stichtag.Value, true, false);
                    }
                    jahresabschluss.Kontenrahmen = FromJAP.Kontenrahmen;
                    jahresabschluss.Rechtsform = FromJAP.Rechtsform;
                }
                if (jahresabschluss == null)
                {
                    return;
                }
                // From here on PreviousAnnualStatement is the target year-end and
                // CurrentAnnualStatement is the source FromJAP. LoadDocuments runs before the
                // cloning below reads DocumentsTree.Documents.
                PreviousAnnualStatement = jahresabschluss;
                CurrentAnnualStatement = FromJAP;
                LoadDocuments(false, null);
            }

            // Cloning runs here, synchronously on the UI thread, only when SkipExisting is set or
            // a debugger is attached.
            if (SkipExisting || System.Diagnostics.Debugger.IsAttached)
            {
                if (IsCompleteTransferMode)
                {
                    DataTransferManager manager = new DataTransferManager(IsCompleteTransferMode);
                    Guid? sessionId = CurrentAnnualStatement.DocumentSessionId;
                    // Without a session id on the source year-end, nothing is cloned in complete
                    // mode.
                    if (sessionId.HasValue)
                    {
                        var mandant = mandantComboBox.SelectedItem as Mandant;
                        if (mandant != null)
                        {
                            DateTime? stichtag = null;
                            // When the combo box mandant has a statement matching
                            // IsPreviousYearStatement, that year is cloned first into a newly
                            // created year-end at the same Stichtag. The returned session id is
                            // then stored as the target's PreviousJahresabschlussId.
                            var vorjahr = mandant.Jahresabschluesse.FirstOrDefault(state.IsPreviousYearStatement);
                            if (vorjahr != null)
                            {
                                stichtag = vorjahr.Stichtag;
                                var neuerJahresabschluss = MandantFactory.CreateJahresabschluss(PreviousAnnualStatement.Mandant, stichtag.Value, true, false);
                                Jahresabschlußservice.Save(neuerJahresabschluss, neuerJahresabschluss.Id);
                                Guid vorjahrSessionId = manager.CloneJap(
                                    new DbTransferInfo(database.DbType, vorjahr, null, null, neuerJahresabschluss, null,
                                        state.Mode, FirstTabSelectAll, IncludeAttachments),
                                    false);
                                PreviousAnnualStatement.PreviousJahresabschlussId = vorjahrSessionId;
                                Jahresabschlußservice.Save(PreviousAnnualStatement, PreviousAnnualStatement.Id);
                            }
                        }
                        // After that, the source year-end itself is cloned into the target
                        // together with the legacy documents and the current document tree.
                        manager.CloneJap(
                            new DbTransferInfo(database.DbType, CurrentAnnualStatement, legacyDocuments, null,
                                PreviousAnnualStatement, DocumentsTree.Documents, state.Mode, FirstTabSelectAll, IncludeAttachments),
                            false);
                    }
                }
                else
                {
                    // Outside complete mode the transfer needs a source session. Under a debugger
                    // it is also skipped when the target already has a session.
                    Guid? sessionId = CurrentAnnualStatement.DocumentSessionId;
                    bool doTransfer = sessionId.HasValue;
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        sessionId = PreviousAnnualStatement.DocumentSessionId;
                        if (sessionId.HasValue)
                        {
                            doTransfer = false;
                        }
                    }
                    if (doTransfer)
                    {
                        DataTransferManager manager = new DataTransferManager(IsCompleteTransferMode);
                        // The debugger flag is passed as CloneJap's second argument, and the
                        // returned session is then linked to the target year-end by its Id.
                        Guid session = manager.CloneJap(
                            new DbTransferInfo(database.DbType, CurrentAnnualStatement, legacyDocuments, null,
                                PreviousAnnualStatement, DocumentsTree.Documents, state.Mode, FirstTabSelectAll, IncludeAttachments),
                            System.Diagnostics.Debugger.IsAttached);
                        manager.LinkPreviousToCurrentJap(PreviousAnnualStatement.Id, session);
                    }
                }
            }

            // With SkipExisting, each supported legacy document that no initial selection matches
            // per MatchesLegacyDocument is added as a new item carrying only its legacy info, so
            // no document is listed twice.
            var localSelectedEODateien = GetInitialSelections();
            if (SkipExisting)
            {
                var legacyFiles = legacyDocuments.Where(DelegateCache.Instance.IsLegacyDocumentSupported).ToList();
                foreach (var legacyDocument in legacyFiles)
                {
                    var entry = new LegacyDocumentEntry();
                    entry.LegacyDocument = legacyDocument;
                    if (!localSelectedEODateien.Any(entry.MatchesLegacyDocument))
                    {
                        var item = new DocumentItem();
                        item.LegacyInfo = entry.LegacyDocument;
                        localSelectedEODateien.Add(item);
                    }
                }
            }

            // Both lists are built from the same selections, but only the legacy count is added to
            // counter.
            state.PendingDocuments = GetSelectedDocuments(localSelectedEODateien);
            state.LegacyDocuments = ToLegacyDocumentInfos(localSelectedEODateien);
            counter += state.LegacyDocuments.Count;
            // The pending documents are registered with the IDocumentRegistry from the service
            // locator before the worker starts.
            ServiceLocator.Current.GetInstance<IDocumentRegistry>().RegisterDocuments(state.PendingDocuments);

            state.ResultMessage = "";
            if (Common.DEBUG_MODE)
            {
                if (transferSource == TransferSource.Documents)
                {
                    state.ResultMessage = "";
                }
                else
                {
                    state.ResultMessage = "";
                }
            }
            state.ResultMessage = state.ResultMessage + "";
            // Succeeded is reset to false before each run starts.
            state.Succeeded = false;

            // RunWorkerCompleted handlers run in subscription order, so state.OnTransferCompleted
            // runs before worker_RunWorkerCompleted, and both are raised on the UI thread.
            var worker = new BackgroundWorker();
            worker.DoWork += state.DoTransferWork;
            worker.RunWorkerCompleted += state.OnTransferCompleted;
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // The completion handler measures the transfer's duration from this start time.
            if (MainWindow.Instance != null)
                MainWindow.Instance.StartTime = DateTime.Now;
            // The worker must start before ShowDialog, because the modal dialog blocks this method
            // until it closes. The dialog's message loop still delivers the worker's completion
            // events.
            worker.RunWorkerAsync();

            // The progress bar runs from 0 to counter.
            progressWindow.Reset(0, counter);
            progressWindow.IsProgressbar = true;
            progressWindow.ShowDialog();

        }

        /// <summary>
        /// Reads the document sessions and stores a year-end in the opened database.
        /// </summary>
        private static class Jahresabschlußservice
        {
            /// <summary>
            /// The document sessions of the opened database (a document opened in Word, with the id of its document).
            /// </summary>
            internal static List<DocumentSession> GetAllDSTJahresabschlüsse()
            {
                // ToList materializes the sessions before the connection is disposed; a deferred
                // query would otherwise run against a closed connection.
                using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    return db.DocumentSessions.ToList();
                }
            }

            /// <summary>
            /// Writes the year-end with LinqToDB's Update, which changes the row matching the
            /// entity's primary key and inserts nothing, so that row must already exist.
            /// </summary>
            internal static void Save(Jahresabschluss jahresabschluss, Guid id)
            {
                using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    db.Update(jahresabschluss);
                }
            }
        }

    }
}
