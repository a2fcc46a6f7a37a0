/*
 * Builds Prism commands on first use for sorting, clearing, splitting and merging account list
 * entries in the tree views, and holds the routines that reorder tree children. Sorting one node
 * goes from SortTreeItems into SortTreeItemChildren for the selected tree item. Sorting whole
 * trees goes from SortAllTrees into SortTreeItemBranch, which walks down each branch and hands
 * each node that holds sortable children to SortTreeItemChildren. Sortable children are assignment
 * items and document items with no sub items. They get new SortOrder values inside one open
 * database connection and are moved to the end of their parent's child list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using System.Data;
using GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.View;
using GarlaLio.Commands;
using GarlaLio.MVVM.View;
using GarlaLio.MVVM.ViewModel;
using Microsoft.Practices.Prism.Events;
using GarlaLio.MVVM.Trees;
using Accounting.Models.Enum;
using GarlaLio.Models.Entities;
using System.Windows.Threading;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Accounting.Helpers.Behaviors;
using MinoTia.Algorithm;
using LinqToDB;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    /// <summary>
    /// Buchungsdaten Bearbeiten View-Model
    /// </summary>
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        #region Command

        /// <summary>
        /// Gets the edit tree view selected item command.
        /// </summary>
        /// <value>The edit tree view selected item command.</value>
        public DelegateCommand EditTreeViewSelectedItemCommand
        {
            get
            {
                // The command is built on first access and kept in its backing field, so every
                // binding shares one instance together with its CanAcceptDrop check.
                if (editTreeViewSelectedItemCommand == null)
                    editTreeViewSelectedItemCommand = new DelegateCommand(SelectOrCreateItem, CanAcceptDrop);
                return editTreeViewSelectedItemCommand;
            }
        }
        

        /// <summary>
        /// Runs SortByName when executed; whether it can run is decided by CanSortAccountsBalance.
        /// </summary>
        public DelegateCommand<string> SortAccountsBalanceCommand
        {
            get
            {
                if (selectTreeCommand == null)
                    selectTreeCommand = new DelegateCommand<string>(SortByName, CanSortAccountsBalance);
                return selectTreeCommand;
            }
        }

        /// <summary>
        /// Null Accounts gives false, and any assignment child gives true. Without one, the result
        /// is true only if some document child has no sub items. The string argument is not read.
        /// </summary>
        private bool CanSortAccountsBalance(string treeViewSelectedItem)
        {
            if (Accounts == null)
                return false;
            if (!Accounts.SubItems.OfType<WpDocAssignmentTreeItem>().Any())
                return Accounts.SubItems.OfType<WpDocTreeItem>().Any(x => !x.SubItems.Any());
            return true;
        }

        public DelegateCommand<string> SortAccountsNumberCommand
        {
            get
            {
                if (editTreeCommand == null)
                    editTreeCommand = new DelegateCommand<string>(SortByNumber, CanSortAccountsNumber);
                return editTreeCommand;
            }
        }

        /// <summary>
        /// Unlike the balance check, document children without sub items do not count here; only
        /// assignment children of Accounts make the command executable.
        /// </summary>
        private bool CanSortAccountsNumber(string treeViewSelectedItem)
        {
            if (Accounts == null)
                return false;
            return Accounts.SubItems.OfType<WpDocAssignmentTreeItem>().Any();
        }

        public DelegateCommand<string> SortAccountsNameCommand
        {
            get
            {
                // Runs SortByDate, and shares the number command's rule through
                // CanSortAccountsName.
                if (dropCommand == null)
                    dropCommand = new DelegateCommand<string>(SortByDate, CanSortAccountsName);
                return dropCommand;
            }
        }

        private bool CanSortAccountsName(string treeViewSelectedItem)
        {
            return CanSortAccountsNumber(treeViewSelectedItem);
        }

        private void SortTreeItems(string treeViewSelectedItem, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> order, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> orderDescending)
        {
            // Sorts the direct children of the currently selected tree item, which is also passed
            // as the parent whose child list gets reordered.
            SortTreeItemChildren(treeViewSelectedItem, order, orderDescending, TreeViewSelectedItem, TreeViewSelectedItem.SubItems as IEnumerable<ITreeItem>);
        }
        private void SortTreeItemChildren(string treeViewSelectedItem, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> order, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> orderDescending, ITreeItem treeViewSelectedTreeItem, IEnumerable<ITreeItem> accountsX)
        {
            var accounts = accountsX.ToList();
            // The count covers every child, sortable or not. A node with two children of which
            // only one qualifies still goes on, and that single item is still renumbered and
            // moved.
            if (accounts.Count() < 2)
                return;

            IEnumerable<IWpTreeItem> asignmentTreeItems = accounts.OfType<WpDocAssignmentTreeItem>();
            IEnumerable<IWpTreeItem> docTreeItems = accounts.OfType<WpDocTreeItem>().Where(x => !x.SubItems.Any());
            // Only assignment items and document items without sub items take part; any other
            // child keeps its place and its SortOrder.
            var treeItems = asignmentTreeItems.Concat(docTreeItems).ToList();

            if (!treeItems.Any())
                return;

            using (var database = ApplicationContext.Current.DataSettings.ConnectionSettings.OpenDatabase())
            {
                // Each item is attached to the open connection before the order delegates run and
                // SortOrder is written; the connection is disposed at the end of the using block.
                treeItems.OfType<WpDocAssignmentTreeItem>().ToList().ForEach(x => x.Attach(database));
                treeItems.OfType<WpDocTreeItem>().ToList().ForEach(x => x.Attach(database));
                IOrderedEnumerable<IWpTreeItem> orderedItems;

                // wenn das ausgewählte Element nicht auf Aufwand/Ertrag steht, wird die Ansicht anders sortiert
                if (String.IsNullOrEmpty(treeViewSelectedItem) || String.Equals(AccountType.GuVAccount.GetDescription(), treeViewSelectedItem, StringComparison.OrdinalIgnoreCase))
                    orderedItems = order(treeItems);
                else
                    orderedItems = orderDescending(treeItems);

                // The counter starts at 1 and is raised before use. Three items therefore get
                // SortOrder 20, 30 and 40, leaving gaps of ten between neighbours.
                var i = 1;
                foreach (var treeItem in orderedItems)
                {
                    i++;
                    treeItem.SortOrder = i * 10;
                }

                // wenn der Baum übergeben wurde, wird er neu sortiert
                if (treeViewSelectedTreeItem != null && treeViewSelectedTreeItem.SubItems != null)
                {
                    // orderedItems is a lazy query, so the order delegate is run a second time
                    // here. Ordering by the SortOrder just written ties the move order to the
                    // numbering given above.
                    var sortedAccounts = orderedItems.OrderBy(x => x.SortOrder).ToList();
                    // The sortable items collected above are moved to the end in sorted order.
                    // Any other child of this node stays in place.
                    foreach (var account in sortedAccounts)
                    {
                        treeViewSelectedTreeItem.SubItems.Remove(account);
                        treeViewSelectedTreeItem.SubItems.Add(account);
                    }
                }
            }
        }

        private void SortAllTrees(string treeViewSelectedItem, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> order, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> orderDescending)
        {
            // number takes the values 0 and then 18; the next step, 36, ends the loop, so only
            // Trees[0] and Trees[18] are sorted.
            for (var number = 0; number < 19; number += 18)
            {
                var wpTrees = this.Trees[number];
                // Each child of a tree root starts its own branch walk.
                foreach (var accounts in wpTrees.SubItems)
                {
                    SortTreeItemBranch(treeViewSelectedItem, order, orderDescending, accounts);
                }
            }
        }

        private void SortTreeItemBranch(string treeViewSelectedItem, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> order, Func<IEnumerable<IWpTreeItem>, IOrderedEnumerable<IWpTreeItem>> orderDescending, ITreeItem treeViewSelectedTreeItem)
        {
            foreach (var item in treeViewSelectedTreeItem.SubItems)
            {
                var account = item as ITreeItem;
                // Children that are not ITreeItem are skipped.
                if (item != null && account != null)
                {
                    var subAccounts = account.SubItems.OfType<WpDocAssignmentTreeItem>().ToList<ITreeItem>();
                    var subAccountsNoAccountings = account.SubItems.OfType<WpDocTreeItem>().Where(x => !x.SubItems.Any()).ToList<ITreeItem>();

                    // Document children without sub items join the candidates only when there are
                    // at least two of them; a single one is left out of subAccounts.
                    if (subAccountsNoAccountings.Count() > 1)
                    {
                        foreach (var tree in subAccountsNoAccountings)
                        {
                            // Passes each such document's own assignment children.
                            // SortTreeItemChildren returns at once when it is given fewer than two
                            // items.
                            SortTreeItemChildren(treeViewSelectedItem, order, orderDescending, tree, tree.SubItems.OfType<WpDocAssignmentTreeItem>());
                        }

                        subAccounts.AddRange(subAccountsNoAccountings);
                    }

                    // A node with sortable children is sorted and not walked further. Only nodes
                    // with none are descended into, so the walk stops at the first level that has
                    // sortable items.
                    if (subAccounts.Any())
                    {
                        SortTreeItemChildren(treeViewSelectedItem, order, orderDescending, account, subAccounts);
                    }
                    else
                    {
                        SortTreeItemBranch(treeViewSelectedItem, order, orderDescending, item as ITreeItem);
                    }
                }
            }
        }

        public DelegateCommand<string> SortAllAccountsBalanceCommand
        {
            // Can always execute; ApplyFirstTreeOrder receives the command parameter string.
            get { return searchCommand ?? (searchCommand = new DelegateCommand<string>(ApplyFirstTreeOrder, x => true)); }
        }

        public DelegateCommand<string> SortAllAccountsNumberCommand
        {
            // Like the balance variant, it can always execute and is built once on first access,
            // here with ApplySecondTreeOrder.
            get { return filterTextCommand ?? (filterTextCommand = new DelegateCommand<string>(ApplySecondTreeOrder, x => true)); }
        }
        public DelegateCommand<string> SortAllAccountsNameCommand
        {
            // Same pattern again, handled by ApplyThirdTreeOrder.
            get { return exportTreeCommand ?? (exportTreeCommand = new DelegateCommand<string>(ApplyThirdTreeOrder, x => true)); }
        }

        private bool AreTreeRootsEqual()
        {
            // True when the selected and the loaded Mandant carry the same Guid.
            return ApplicationContext.Current.SelectedMandant.Guid == ApplicationContext.Current.LoadedMandant.Guid;
        }

        #region Liste bereinigen/Konten abspalten

        public DelegateCommand DeleteListAccountCommand
        {
            get
            {
                // SyncAssignmentSelection runs only while HasAssignments2 returns true. The cached
                // instance keeps that pairing for the life of the view-model.
                if (deleteListAccountCommand == null)
                    deleteListAccountCommand = new DelegateCommand(SyncAssignmentSelection, HasAssignments2);
                return deleteListAccountCommand;
            }
        }

        public DelegateCommand SplitListAccountCommand
        {
            get
            {
                // Paired with ActivateFirstAssignment and guarded by IsSelectionValid.
                if (deleteAssignmentCommand == null)
                    deleteAssignmentCommand = new DelegateCommand(ActivateFirstAssignment, IsSelectionValid);
                return deleteAssignmentCommand;
            }
        }

        public DelegateCommand MergeListAccountCommand
        {
            get
            {
                // Paired with ApplySelectedSort and guarded by CanMoveSelection.
                if (mergeListAccountCommand == null)
                    mergeListAccountCommand = new DelegateCommand(ApplySelectedSort, CanMoveSelection);
                return mergeListAccountCommand;
            }
        }

        #endregion
        #endregion
    }
}
