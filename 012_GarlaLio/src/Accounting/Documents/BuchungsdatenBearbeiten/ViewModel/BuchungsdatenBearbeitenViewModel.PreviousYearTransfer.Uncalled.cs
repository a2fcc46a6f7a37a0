/*
 * Private helpers of the booking-data editing view model. They copy changed account names from the
 * previous Jahresabschluss into the repository's accounts, open the editor for phase 0 to 3
 * through OpenBuchungsdatenBearbeiten, and check that accounts exist. Every path reads the current
 * Mandant and Jahresabschluss from WpSingleton.Instance. The database work opens its own
 * short-lived WpSoftDatabase per call.
 */
using System;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using LinqToDB;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Helpers;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using MinoTia;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        
        #region Private methods

        /// <summary>
        /// The final message is shown when no Jahresabschluss is selected and also when the
        /// repository holds no accounts. Otherwise the method ends with the assignment hint shown
        /// every time, after the optional close call and tree selection.
        /// </summary>
        private void UpdateAccountBookingDates()
        {
            var jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss?.Id;
            if (jahresabschlussId != null)
            {
                if (Repository.Accounts.Any())
                {
                    bool allAccountsAssigned = true;
                    bool tryToFixAccountAssigningProblems = false;

                    using (var db = new WpSoftDatabase(WpSingleton.Instance.CurrentMandant.ConnectionString))
                    {
                        // The query reads the accounts of the previous Jahresabschluss, not the
                        // current one. Each is matched to a repository account by number.
                        var accounts = from account in db.Accounts
                                       where account.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId
                                       select account;

                        foreach (var account in accounts)
                        {
                            var tmpAccount = account;
                            // Numbers match without regard to case, so "a100" and "A100" pair up.
                            // Previous-year accounts with no match are skipped.
                            var existingAccount = Repository.Accounts.FirstOrDefault(a => a.AccountNumber.Equals(tmpAccount.AccountNumber, StringComparison.OrdinalIgnoreCase));
                            if (existingAccount != null)
                            {
                                // Names are compared exactly, including case. Any difference
                                // copies the old name onto the repository account and marks the
                                // set as not fully assigned.
                                if (!String.Equals(existingAccount.AccountName, tmpAccount.AccountName, StringComparison.Ordinal))
                                {
                                    existingAccount.AccountName = tmpAccount.AccountName;
                                    // The tree is searched only until one match is found. The
                                    // check uses the previous-year account's Id, not the
                                    // repository account's Id.
                                    if (!tryToFixAccountAssigningProblems && DocAssigningTree != null)
                                    {
                                        if (DocAssigningTree.FindAllTreeItems<WpDocAssignmentTreeItem>().Any(item => item.AccountId == tmpAccount.Id))
                                            tryToFixAccountAssigningProblems = true;
                                    }
                                    allAccountsAssigned = false;
                                }
                            }
                        }
                    }
                    // This call is made without awaiting, so the message below can appear before
                    // it finishes.
                    if (allAccountsAssigned)
                        ParentWindow.CheckThingsAndCloseInCurrentJahresabschlussAsync();
                    if (tryToFixAccountAssigningProblems)
                    {
                        // The cast throws if the tree does not implement
                        // IBuchungsdatenBearbeitenTree. The null-conditional only covers a null
                        // tree.
                        var id = ((IBuchungsdatenBearbeitenTree)DocAssigningTree)?.Id;
                        if (id != null)
                        {
                            DocAssigningTree.SelectTreeItem(id.Value);
                            DocAssigningTree.IsActive = true;
                        }
                    }
                    SynMessageBox.Show("Bitte weisen Sie alle Konten zu, bevor die alte Jahresrechnung ins Archiv geschoben werden kann. " +
                        "Sollten Konten nicht existieren, löschen Sie die Jahresrechnung und laden Sie die Buchungsdaten des alten Jahres nochmal hoch. Sollte aber schon " +
                        "eine neue Jahresabschluss erstellt worden sein, machen Sie mit Ihrem alten Jahr weiter und erstellen Sie den neuen Jahresabschluss erst im Anschluss.",
                        "Relevante Jahresabschluss noch nicht fertig bearbeitet.", icon: SynMessageBoxIcons.Information);
                    return;
                }
            }
            SynMessageBox.Show("Sie haben kein Jahresabschluss augewählt. Wählen Sie bitte ein Jahresabschluss aus und versuchen Sie es nochmal.", "Kein Jahresabschluss ausgewählt", icon: SynMessageBoxIcons.Information);
        }

        private void EditBookingsPhaseOne()
        {
            // The phase number comes first. The current Jahresabschluss id may be null here, and
            // false is passed as the third argument, unlike the transfer path.
            OpenBuchungsdatenBearbeiten(1, WpSingleton.Instance.CurrentJahresabschluss?.Id, false);
        }

        private void EditBookingsPhaseTwo()
        {
            OpenBuchungsdatenBearbeiten(2, WpSingleton.Instance.CurrentJahresabschluss?.Id, false);
        }

        private void EditBookingsPhaseThree()
        {
            OpenBuchungsdatenBearbeiten(3, WpSingleton.Instance.CurrentJahresabschluss?.Id, false);
        }

        private void SelectMandantForBookings()
        {
            // Documents at level 1 or below count as existing data. Only then is the current
            // Jahresabschluss compared with the latest one. Without such documents, even the
            // latest one may import.
            bool hasDocuments = Repository.GetWpDocuments(document => document.Level <= 1).Count > 0;
            if (hasDocuments)
            {
                // CurrentJahresabschluss and LatestJahresabschluss are dereferenced without null
                // checks.
                if (WpSingleton.Instance.CurrentJahresabschluss.Id == WpSingleton.Instance.LatestJahresabschluss.Id)
                {
                    SynMessageBox.Show("Die Buchungsdaten können für diesen Jahresabschluss nicht übernommen werden.", "Hinweis", icon: SynMessageBoxIcons.Information);
                    return;
                }
            }

            var mandantWindow = new OpenMandantWindow(OpenMandantMode.SelectJahresabschluss);
            // ShowDialog returns a nullable bool. Only an explicit true, not false or null,
            // continues.
            bool? dialogResult = mandantWindow.ShowDialog();
            if (dialogResult.HasValue && dialogResult.Value)
            {
                if (mandantWindow.SelectedJahresabschluss != null)
                {
                    bool hasAssignments = false;
                    using (var db = new WpSoftDatabase(WpSingleton.Instance.CurrentMandant.ConnectionString))
                    {
                        // The assignment lookup runs against the current Mandant's database,
                        // before the same-year check below.
                        hasAssignments = db.AccountToWpDocumentAssignments.Any(assignment => assignment.WpDocument.JahresabschlussId.Equals(mandantWindow.SelectedJahresabschluss.Id));
                    }

                    Guid selectedJahresabschlussId = mandantWindow.SelectedJahresabschluss.Id;
                    if (selectedJahresabschlussId.Equals(WpSingleton.Instance.CurrentJahresabschluss.Id))
                    {
                        SynMessageBox.Show("Der ausgewählte Jahresabschluss ist der aktuelle Jahresabschluss. Bitte wählen Sie einen anderen Jahresabschluss aus.", "Hinweis", icon: SynMessageBoxIcons.Information);
                        return;
                    }
                    if (!hasAssignments)
                    {
                        SynMessageBox.Show("Im ausgewählten Jahresabschluss wurden keine Kontenzuordnungen gefunden.", "Keine Kontenzuordnungen gefunden", icon: SynMessageBoxIcons.Information);
                        return;
                    }
                    // Phase 0 with the selected, earlier Jahresabschluss and true starts the
                    // transfer.
                    OpenBuchungsdatenBearbeiten(0, mandantWindow.SelectedJahresabschluss.Id, true);
                }
            }
        }

        private bool CheckAccountsExist()
        {
            // An empty account list shows a message owned by View and returns false. Callers are
            // expected to stop on false.
            if (!Repository.Accounts.Any())
            {
                SynMessageBox.Show(View, "Es konnten keine Buchungsdaten gefunden werden. " +
                    "In diesem Jahr gibt es also noch keine Buchungsdaten. Um dennoch aufräumen zu können, klicken" +
                    " Sie bitte auf 'Ok'.", "Keine Buchungsdaten gefunden", icon: SynMessageBoxIcons.Information);
                return false;
            }
            return true;
        }

        #endregion
    }
}
