using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Commands;
using GarlaLio.DataAccess;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Windows;
using IO = System.IO;
using GongSolutions.Wpf.DragDrop;
using GongSolutions.Wpf.DragDrop.Utilities;
using UserModel = WpSoft.UserAdministration.DataAccessRepository.UserModel;
using MinoTia;
using Cyterix.Wpf.Controls;
using System.Windows.Controls.Primitives;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Accounting.Readers;
using GarlaLio.Models;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        #region Element Commands ################################################################

        #region Close

        /// <summary>
        /// The account and its assignment are built first and shown in a dialog. Nothing is
        /// inserted when the dialog returns null, so cancelling leaves the repository unchanged.
        /// </summary>
        public void CreateNewAccount(WpDocTreeItem parent)
        {
            Account acc = Repository.CreateAccount(null, 0, 0, true);
            WpDocAssignmentTreeItem item = Repository.CreateTreeAssignment(this.CreateConsumerFor(), null, acc, WpDocAssignmentTreeItemType.AccountingAccountAssignment );
            WpDocAssignmentTreeItem newItem = Repository.ShowDialogTreeItem(this, item);
            if (newItem == null) return;

            // The account is inserted before its assignment so the assignment can refer to an
            // account that already exists.
            var succ = Repository.InsertAccount(acc);
            // With no parent given, the assignment goes under the repository root. Otherwise it
            // goes under the given parent.
            if (parent != null)
            {
                var succ2 = Repository.InsertAssignment((parent as WpDocItem<WpDocAssignmentTreeItem>), item);
            }
            else
            {
                var success = Repository.InsertAssignment((Repository.Root as WpDocItem<WpDocAssignmentTreeItem>), item);

            }
        }

        /// <summary>
        /// The command is created on first access and cached, so bindings always receive the same
        /// instance. The other command properties follow the same pattern.
        /// </summary>
        public DelegateCommand<Window> CloseCommand
        {
            get
            {
                return closeCommand =
                    closeCommand ??
                    new DelegateCommand<Window>((w) => CloseWindow(w));
            }
        }

        static void CloseWindow(Window window)
        {
            window.Close();
        }

        #endregion //Close

        #region OpenTemplate

        public DelegateCommand OpenTemplateCommand
        {
            get
            {
                return openTemplateCommandCache =
                    openTemplateCommandCache ??
                    new DelegateCommand(() => DoOpenTemplate());
            }
        }
        #endregion // OpenTemplate
        #region Import

        #endregion //Import

        #region Transfer

        /// <summary>
        /// This transfer, the account-name transfer and the "davon" transfer are enabled only while
        /// AreTreeRootsEqual holds. The individual transfer below requires the opposite.
        /// </summary>
        public DelegateCommand TransferAccountsCommand
        {
            get
            {
                return expandAllCommand =
                    expandAllCommand ??
                    new DelegateCommand(() => EditBookingsPhaseOne(), () => this.AreTreeRootsEqual());
            }
        }

        /// <summary>
        /// Only acts when a progress window is present. It pushes the current percentage,
        /// re-initialises the window to a range of 100 and turns the progress bar on before the
        /// follow-up question is processed.
        /// </summary>
        void CloseProgressWindow(ProgressInfoWindow progressBar)
        {
            if (progressBar != null)
            {
                progressBar.UpdatePercentage(progressBar.GetPercentage());
                Repository.MsgHelper.ProcessAfterMessageWindow();
                progressBar.SetInformationLabelText("InternetListsTransferGaTitle".GetLocKey("Transferring accounting data ..."));
                Repository.ShowProgressBar = true;
                progressBar.InitializeProgressBar(100);
                Repository.ProcessQuestionAfter(progressBar);
            }
        }

        #endregion //Transfer

        #region Transfer Account Names

        public DelegateCommand TransferAccountNamesCommand
        {
            get
            {
                return collapseAllCommand =
                    collapseAllCommand ??
                    new DelegateCommand(() => UpdateAccountBookingDates(), () => this.AreTreeRootsEqual());
            }
        }

        #endregion //Transfer Account Names

        #region Open JAP

        public DelegateCommand OpenJapCommand
        {
            get
            {
                return exportCommand =
                    exportCommand ??
                    new DelegateCommand(() => SelectMandantForBookings());
            }
        }

        #endregion //Open JAP

        #region TransferDavon

        public DelegateCommand TransferDavonCommand
        {
            get
            {
                return assignCommand =
                    assignCommand ??
                    new DelegateCommand(() => EditBookingsPhaseThree(), () => this.AreTreeRootsEqual());
            }
        }

        #endregion //TransferDavon

        #region TransferIndividual

        public DelegateCommand TransferIndividualCommand
        {
            get
            {
                return transferIndividualCommandCache =
                    transferIndividualCommandCache ??
                    new DelegateCommand<string>((s) => DoTransferIndividual(s), (s) => CanTransferIndividual(s));
            }
        }

        /// <summary>
        /// Enabled only when the tree roots differ and a non-empty parameter string is given.
        /// </summary>
        private bool CanTransferIndividual(string mitarb)
        {
            return ((!this.AreTreeRootsEqual() && !(string.IsNullOrEmpty(mitarb))));
        }

        #endregion //TransferIndividual

        #region TransferIndividualAccounts

        public DelegateCommand TransferIndividualAccountsCommand
        {
            get
            {
                return printCommand =
                    printCommand ??
                    new DelegateCommand(() => EditBookingsPhaseTwo(), () => this.CanTransferIndividualAccounts());
            }
        }

        /// <summary>
        /// Requires equal tree roots and a positive SelectedTestamentsvollstrecker, so zero or a
        /// negative value disables the command.
        /// </summary>
        private bool CanTransferIndividualAccounts()
        {
            return ((this.AreTreeRootsEqual() && SelectedTestamentsvollstrecker > 0));
        }

        #endregion //TransferIndividualAccounts

        #region Save

        public DelegateCommand SaveCommand
        {
            get
            {
                return pasteCommand =
                    pasteCommand ??
                    new DelegateCommand(() => ApplyFlagSetting());
            }
        }

        #endregion //Save

        #region Open Views

        #region Move

        public DelegateCommand MoveToTreeCommand
        {
            get
            {
                return copyCommand =
                    copyCommand ??
                    new DelegateCommand(() => UpdateAssignmentState(), () => this.CanExecuteAssignment());
            }
        }

        #endregion //Move

        #region MoveToListCommand

        public DelegateCommand MoveToListCommand
        {
            get
            {
                return moveDownCommand =
                    moveDownCommand ??
                    new DelegateCommand(() => SetSelectedAssignments(), () => this.CanDropAssignments());
            }
        }

        #endregion // MoveToListCommand

        #region MoveAllToListCommand

        public DelegateCommand MoveAllToListCommand
        {
            get
            {
                return moveAllToListCommandCache =
                    moveAllToListCommandCache ??
                    new DelegateCommand(() => SelectAllAssignments());
            }
        }

        #endregion // MoveAllToListCommand

        #region CollapseTreeCommand

        public DelegateCommand CollapseTreeCommand
        {
            get
            {
                return collapseTreeCommandCache =
                    collapseTreeCommandCache ??
                    new DelegateCommand(() => SetAssignmentFlagA());
            }
        }

        #endregion // CollapseTreeCommand

        #region ExpandTreeCommand

        public DelegateCommand ExpandTreeCommand
        {
            get
            {
                return deleteCommand =
                    deleteCommand ??
                    new DelegateCommand(() => SetAssignmentFlagB());
            }
        }

        #endregion // ExpandTreeCommand

        #region Unchanged Setting

        public DelegateCommand PostItemSelectedCommand
        {
            get
            {
                return applyCommand =
                    applyCommand ??
                    new DelegateCommand(() => HandleAssignmentDrop());
            }
        }

        #endregion // Unchanged Setting

        #endregion //Open Views

        #endregion

        #region TreeFunction

        #region Drag and Drop Helpers

        /// <summary>
        /// The order of steps matters. The drag state is settled against the full descendant list,
        /// then option 3 is applied to all descendants, then SortList is filtered, then the shift
        /// range is added, and only then option 4 is applied. Items added by the range step
        /// therefore also get option 4, while removed items do not.
        /// </summary>
        private void UpdateDropTargetItems(MVVM.Trees.WpDocAssignmentTreeItem droppedContainerItem, TreeViewTagInformation dropInfo)
        {
            if (droppedContainerItem != null)
            {
                // The list is materialised once so UpdateDragState can search it by index and
                // ForEach can walk the same snapshot.
                var descendants = droppedContainerItem.FindAllTreeItems<MVVM.Trees.WpDocAssignmentTreeItem>().ToList();
                this.UpdateDragState(dropInfo, descendants);
                descendants.ForEach(SetAssignmentOption3);
                dropInfo.SortList.RemoveAll(ShouldRemoveFromSortList);
                this.SelectItemRange(dropInfo);
                dropInfo.SortList.OfType<MVVM.Trees.WpDocAssignmentTreeItem>().ToList().ForEach(SetAssignmentOption4);
            }
        }

        /// <summary>
        /// Extends a shift-selection across siblings: every child between the last entry of
        /// SortList and the target item is added to SortList, in index order. Runs only for a
        /// shift-press on a drop that did not succeed, with a target and a non-empty SortList.
        /// </summary>
        private void SelectItemRange(TreeViewTagInformation dropInfo)
        {
            if (dropInfo.IsShiftPressed)
            {
                if (!dropInfo.DropSucceeded)
                {
                    if (dropInfo.TargetItem != null)
                    {
                        if (dropInfo.SortList.Count > 0)
                        {
                            var currentItem = dropInfo.TargetItem as MVVM.Trees.WpDocAssignmentTreeItem;
                            var lastSelectedItem = dropInfo.SortList[dropInfo.SortList.Count - 1] as MVVM.Trees.WpDocAssignmentTreeItem;
                            if (currentItem != null && lastSelectedItem != null)
                            {
                                // The range is only built between siblings of the same parent,
                                // because both indices are taken from one Children list. Items
                                // under different parents get no range, but SelectOnDrop is still
                                // set.
                                if (Equals(lastSelectedItem.Parent, currentItem.Parent))
                                {
                                    int index = lastSelectedItem.Parent.Children.IndexOf(lastSelectedItem);
                                    int itemIndex = currentItem.Parent.Children.IndexOf(currentItem);
                                    // The two indices are swapped so the loop always runs upward,
                                    // whichever end was clicked first. Example: last selected at 7
                                    // and target at 3 gives the range 3..7, both ends included.
                                    if (itemIndex < index)
                                    {
                                        int t = index;
                                        index = itemIndex;
                                        itemIndex = t;
                                    }
                                    for (int i = index; (i <= itemIndex); i += 1)
                                    {
                                        // Items already in SortList are skipped, so an overlapping
                                        // range adds no duplicates and the earlier selection order
                                        // is kept.
                                        if (!(dropInfo.SortList.Contains(lastSelectedItem.Parent.Children[i])))
                                        {
                                            dropInfo.SortList.Add(lastSelectedItem.Parent.Children[i]);
                                        }
                                    }
                                }
                            }
                            dropInfo.SelectOnDrop = new BehaviorSelectTreeItemOnDrop() { SelectThisItemOnDrop = true };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a successful drop, the dragged item is taken out of SortList when it sits inside
        /// the drop container's subtree and is still selected. Index 0 of the descendant list is
        /// left alone, so a drag item found at the first position is never removed here.
        /// </summary>
        private void UpdateDragState(TreeViewTagInformation dropInfo, List<MVVM.Trees.WpDocAssignmentTreeItem> descendants)
        {
            if (dropInfo.DropSucceeded)
            {
                if (descendants.Contains(dropInfo.DragInformation.DragTreeItem as MVVM.Trees.WpDocAssignmentTreeItem))
                {
                    var dragItemIndex = descendants.IndexOf(dropInfo.DragInformation.DragTreeItem as MVVM.Trees.WpDocAssignmentTreeItem);
                    if (dragItemIndex >= 1)
                    {
                        if (descendants[dragItemIndex].IsSelected)
                        {
                            dropInfo.SortList.Remove(dropInfo.DragInformation.DragTreeItem);
                        }
                    }
                }
            }
        }

        #endregion //Drag and Drop Helpers

        #region ChangeNotification

        /// <summary>
        /// True only for the four accounting document types listed. Any other DocumentsType cannot
        /// create positions in the tree.
        /// </summary>
        private bool TreeCanCreatePosition
        {
            get
            {
                return ((DocumentsType == DocsType.AccountingAccountAssignment)
                    || (DocumentsType == DocsType.AccountingAccount)
                    || (DocumentsType == DocsType.AccountingStatements)
                    || (DocumentsType == DocsType.AccountingInternetLists));
            }
        }

        #endregion //ChangeNotification
        #endregion //TreeFunction
    }
}
