/*
 * Private helpers for the booking-data view model. The main one moves a node account into the
 * assignment tree, but only if no accounting record is booked on that account or its direct
 * children. Other helpers collect assignment tree items or repository accounts for a single
 * selected account assignment, and gather assignments from the selected tree item or document. The
 * rest register messenger handlers, build a progress window owned by the view, and open the Excel
 * export file, showing an error box if that fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using log4net;
using GarlaLio.Interface;
using System.IO;
using System.Diagnostics;
using GarlaLio.Windows;
using GarlaLio.AccountingImport.ViewModels;


namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        #region private Methoden

        /// <summary>
        /// Looks up the account of the last item in treeItems, so the list must not be empty. A
        /// node account is blocked with a message if records are booked on it. Otherwise the
        /// selection factory builds a replacement item, and the passed items are swapped for it in
        /// the tree. A non-node account is only logged as an error.
        /// </summary>
        private void FillSelectedAccountAssignment(System.Collections.Generic.IList<WpDocAssignmentTreeItem> treeItems)
        {
            Account           selectedAccount   = Repository.Accounts.FirstOrDefault(x => (x.Id == treeItems.Last().AccountId));
                
                if (selectedAccount.AccountType.Equals(Language.ACCOUNT_TYPE_NODE))
                {
                    WpDocAssignmentTreeItem assignmNodeTreeItem = WpDocAssignmentTreeItemHelper.CreateAccountingRecordAssignmentTreeItem(selectedAccount);
                    // Includes only the node and its direct children, not deeper levels. For
                    // example, node N with children A and B gives {N, A, B}, and a grandchild of N
                    // is not checked.
                    List<Guid>              accountIds          = Repository.Accounts.Where(x => (x == selectedAccount) || (x.Parent == selectedAccount)).Select(x => x.Id).ToList();
                    // The double negation is true as soon as any accounting record uses one of the
                    // collected ids, which stops the assignment.
                    if (!Repository.AccountingRecords.All(x => !accountIds.Contains(x.AccountId)))
                    {
                        string text = LanguageResources.BdbAccountAssigned_08;
                        ShowMsgBox(text, LanguageResources.BdbAccountAssigned_09);
                        return;

                    }
                    WpDocAssignmentTreeItem assignmentNodeTreeItem = WpAssignmentDocTreeItemFactory.CreateAccountSelectionViewModel(this, assignmNodeTreeItem, treeItems);
                    // A null result from the factory leaves the tree unchanged.
                    if (assignmentNodeTreeItem != null)
                    {
                        // The old items are removed before the new node item is added, so the
                        // account does not appear twice.
                        bool removed = AssignmentTree.RemoveAssignments(treeItems, true);
                        Account assignedAccount = assignmentNodeTreeItem.Account;
                        assignedAccount.SortIndex = null;
                        AssignmentTree.Items.Add(assignmentNodeTreeItem);
                            return;
                    }
                    return;
                }
            // Reached only when the account type is not a node.
            if (Log.IsErrorEnabled)
            {
                Log.Error(LanguageResources.BdbAccountAssigned_10);
            }
        }

        /// <summary>
        /// Shows a modal information box with only an OK button, owned by the view.
        /// </summary>
        private void ShowMsgBox(string msg, string caption)
        {
            MinoTia.SynMessageBoxResult result = MinoTia.SynMessageBox.Show(View, msg, caption,
                                                                 System.Windows.MessageBoxButton.OK,
                                                                 MinoTia.SynMessageBoxIcons.Information);
        }

        /// <summary>
        /// Returns an empty list unless exactly one tree item is selected and it is an account
        /// assignment. Otherwise it returns every assignment item anywhere in the tree with the
        /// same account id, so one selected assignment of an account used in three documents yields
        /// all three items.
        /// </summary>
        private System.Collections.Generic.IList<WpDocAssignmentTreeItem> 
            GetSelectedAssignments()
        {
            List<WpDocAssignmentTreeItem> selectedAssignments = new List<WpDocAssignmentTreeItem>();
            if ((SelectedTreeItems.Count != 1) || !SelectedTreeItems[0].IsAccountAssignment)
            {
                return selectedAssignments;
            }

            Guid accountId = SelectedTreeItems[0].Account.Id;
            selectedAssignments = AssignmentTree.AllItems.OfType<WpDocAssignmentTreeItem>().Where(s => s.AccountId == accountId).ToList();
            return selectedAssignments;
        }

        /// <summary>
        /// Uses the same single-selection guard, but searches the repository accounts instead of
        /// the tree. It returns those whose AssignmentId equals the selected account's Id.
        /// </summary>
        private IList<Account> GetSelectedAccountsAssignments()
        {
            IList<Account> selectedAssignment = new List<Account>();
            if ((SelectedTreeItems.Count != 1) || !SelectedTreeItems[0].IsAccountAssignment)
            {
                return selectedAssignment;
            }

            Guid accountId = SelectedTreeItems[0].Account.Id;
            selectedAssignment = Enumerable.ToList<Account>(Enumerable.Where<Account>(Repository.Accounts, account => Guid.Equals(account.AssignmentId, accountId)));

            return selectedAssignment;
        }

        private List<WpDocAssignmentTreeItem> GetAccountsSelectedAssignmentFactor()
        {
            List<WpDocAssignmentTreeItem> requestedAssignments = new List<WpDocAssignmentTreeItem>();
            // An assignment resolved from the selected tree item takes precedence over the
            // document-level fallback.
            WpDocAssignmentTreeItem docAssignmentTreeItem = WpDocAssignmentTreeItemHelper.GetDocAssignmentTreeItem(SelectedTreeItem);
            if (docAssignmentTreeItem != null)
            {
                requestedAssignments.Add(docAssignmentTreeItem);
            }
            else
            {
                WpDocTreeItem wpDocTreeItem = SelectedDocTreeItem;
                if (wpDocTreeItem != null)
                {
                    // Falls back to every assignment item among the selected document's flow
                    // items. The result is empty if neither the item nor the document resolves.
                    requestedAssignments.AddRange(Enumerable.OfType<WpDocAssignmentTreeItem>(wpDocTreeItem.WpDocFlowItems));
                }
            }
            return requestedAssignments;
        }

        /// <summary>
        /// Each call subscribes this instance to all the listed refresh, view, send, restrict-date,
        /// import and save messages.
        /// </summary>
        private void RegisterMessenegers()
        {
            Messenger.RegisterRefreshEntityInput(this);
            Messenger.RegisterViewAssignmentAction(this);
            Messenger.RegisterDocAssignmentTreeItemRestrictedAction(this);
            Messenger.RegisterAfterPrintItemsActionAction(this);
            Messenger.RegisterDocMasterRestrictDateAction(this);
            Messenger.RegisterDocItemRestrictDateAction(this);
            Messenger.RegisterViewReceiptAction(this);
            Messenger.RegisterSendReceiptAction(this);
            Messenger.RegisterSendCheckAction(this);
            Messenger.RegisterViewCheckFormAction(this);
            Messenger.RegisterViewResolutionAction(this);
            Messenger.RegisterSaveAgilityPositionsAction(this);
            Messenger.RegisterAfterImportDocActionAction(this);
            Messenger.RegisterViewDocumentTypeListAction(this);
            Messenger.RegisterViewBagAction(this);
            Messenger.RegisterOpenObsoleteTreeItemsAction(this);
            Messenger.RegisterViewRestrictDatePanelAction(this);
        }

        private ProgressInfoWindow ShowProgressInfoWindow(string infoProgress, double maximum)
        {
            ProgressInfoWindow progressInfoWindow = new ProgressInfoWindow();
            // Shrinks the window to 30% of its default width and 35% of its default height, so a
            // default width of 1000 becomes 300.
            progressInfoWindow.Width = progressInfoWindow.Width * 0.3;
            progressInfoWindow.Height = progressInfoWindow.Height * 0.35;
            progressInfoWindow.SetProgressRange(0, maximum);
            // Both text lines are written only when a caption is given; an empty or null caption
            // leaves the text unset.
            if (!string.IsNullOrEmpty(infoProgress))
            {
                progressInfoWindow.ProgressInfoText(infoProgress);
                progressInfoWindow.ProgressInfoText(LanguageResources.ProgressInfoWindow_Export);
            }
            progressInfoWindow.SetProgressBarVisibility(false);
            progressInfoWindow.Owner = View;
            // The window is returned hidden with its progress bar invisible, so the caller must
            // show it.
            return progressInfoWindow;
        }

        private void OpenExcelExportFile()
        {
            string applicationPath = Infrastructure.Instance.GetApplicationPath();
            // The path is joined by plain concatenation, so the application path must already end
            // with a directory separator.
            FileInfo excelFile = new FileInfo(applicationPath + Language.EXCEL_EXPORT_FILE_NAME);
            try
            {
                // Opens the export file with the program registered for it; any failure to start
                // is caught below.
                Process p = Process.Start(excelFile.FullName);
            }
            catch (System.Exception e)
            {
                if (Log.IsErrorEnabled)
                {
                    Log.Error(e);
                }

                // After logging, the user sees an error box owned by the view instead of an
                // unhandled exception.
                MinoTia.SynMessageBox.Show(View, LanguageResources.BdbFibu_01, LanguageResources.BdbErrorCaption_01,
                                                  System.Windows.MessageBoxButton.OK,
                                                  MinoTia.SynMessageBoxIcons.Error);
            }
        }

        #endregion
    }
}
