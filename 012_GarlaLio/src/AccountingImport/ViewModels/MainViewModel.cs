/*
 * Drives the account-assignment window. Imported accounts appear in a flat list and are moved into
 * one of several document trees. Each tree root is built lazily and chosen by the integer
 * CurrentTree. A Repository created in the constructor holds accounts, assignments and documents.
 * The list is rebuilt from it on demand. A move into a tree adds a tree child and removes the item
 * from the list, and a move back deletes the matching assignments before re-inserting the item.
 * Moves into a tree first pass through the ShouldMoveItemsToTree event, whose built-in handler can
 * warn about value signs and veto the batch. The import and transfer commands replace repository
 * data and then call RefreshAll to drop the cached lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using MinoTia;
using GarlaLio.AccountingImport.Readers;
using GarlaLio.AccountingImport.Services;
using GarlaLio.AccountingImport.View;
using GarlaLio.AccountingImport.ViewModels.DragAndDrop;
using GarlaLio.Commands;
using GarlaLio.Extensions;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Windows;

namespace GarlaLio.AccountingImport.ViewModels
{
    /// <summary>
    /// Dispose releases the repository, and IsDirty asks the repository whether it holds unsaved
    /// changes.
    /// </summary>
    public class MainViewModel : IDisposable, INotifyPropertyChanged, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        /// <summary>
        /// Index of the visible tree. It is cast to TreeToGetElements wherever a root is needed,
        /// and the command checks compare it with raw numbers, so the numeric enum values matter.
        /// </summary>
        private int currentTree;
        /// <summary>
        /// Holds accounts, assignments and documents for this view model. It is created with a
        /// reference back to this instance and disposed in Dispose.
        /// </summary>
        private readonly Repository repository;

        /// <summary>
        /// One logger for the declaring type. It records failures while reading the import file or
        /// loading reader types.
        /// </summary>
        readonly static ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// List cache used only while the DavonVermerke tree is shown. It is set to null whenever
        /// the list is read for any other tree, so it is rebuilt on the next visit.
        /// </summary>
        private ObservableCollection<ItemViewModel> allListItems;
        /// <summary>
        /// List cache shared by all trees other than DavonVermerke. It survives tree switches and
        /// is dropped only by RefreshAll.
        /// </summary>
        private ObservableCollection<ItemViewModel> listItems;
        private ItemViewModel listSelectedItem;
        /// <summary>
        /// Root nodes, each created on first access by its property and reused afterwards.
        /// RefreshAll does not reset them.
        /// </summary>
        private TargetViewModel bilanzAktivRootTree;
        private TargetViewModel bilanzPassivRootTree;
        private TargetViewModel guVRootTree;
        private TargetViewModel debitorRootTree;
        private TargetViewModel kreditorRootTree;
        private TargetViewModel notAssignedRootTree;
        private TargetViewModel davonVermerkeRootTree;
        private TargetViewModel virtualSumRootTree;
        /// <summary>
        /// The selected tree node as set through the property. Commands treat it as TargetViewModel
        /// or ItemViewModel by type test.
        /// </summary>
        private object treeViewSelectedItem;

        #region commands
        private DelegateCommand<Window> closeCommand;
        private DelegateCommand collapseTreeCommand;
        private DelegateCommand editListViewSelectedItemCommand;
        private DelegateCommand editTreeViewSelectedItemCommand;
        private DelegateCommand expandTreeCommand;
        private DelegateCommand importCommand;
        private DelegateCommand transferAccountsCommand;
        private DelegateCommand transferDavonCommand;
        
        private DelegateCommand moveAllToListCommand;
        private DelegateCommand moveToListCommand;
        private DelegateCommand moveToTreeCommand;
        private DelegateCommand saveCommand;
        private DelegateCommand createNewItem;
        private DelegateCommand createNewCategory;
        private DelegateCommand renameNode;
        private DelegateCommand deleteTarget;
        private DelegateCommand cutTargetItems;
        private DelegateCommand pasteTargetItems;

        /// <summary>
        /// Clipboard for cut and paste. It holds the item children taken from a target in a virtual
        /// tree and is cleared after every paste.
        /// </summary>
        private List<ItemViewModel> _cutItems = null;
        #endregion commands
        private DragDropListViewManager dragDropList;
        private DragDropTreeViewManager dragDropTree;


        /// <summary>
        /// Event wiring in InitEvents is in place before LoadAll runs. The sign-check handler is
        /// attached last, which makes it the first subscriber of ShouldMoveItemsToTree.
        /// </summary>
        public MainViewModel()
        {
            repository = new Repository(this);
            InitEvents();
            repository.LoadAll();
            ShouldMoveItemsToTree += MainViewModel_ShouldMoveItemsToTree;
        }

        #region properties
        #region current tree properties

        public int CurrentTree
        {
            get { return currentTree; }
            set
            {
                // On a real change, the tree and root bindings are notified and the commands that
                // depend on the tree are re-queried. The list binding is notified only when
                // entering or leaving DavonVermerke, because all other trees share one list.
                // Raising CurrentTree also makes the InitEvents handler move the selection into
                // the new tree.
                if (value != currentTree) {
                    int last = currentTree;
                    currentTree = value;
                    OnPropertyChanged("CurrentTree");
                    OnPropertyChanged("CurrentTreeRoot");
                    CreateNewCategory.RaiseCanExecuteChanged();
                    CreateNewItem.RaiseCanExecuteChanged();
                    CutTargetItems.RaiseCanExecuteChanged();
                    PasteTargetItems.RaiseCanExecuteChanged();
                    int davonVermerke = (int) TreeToGetElements.DavonVermerke;
                    if (last == davonVermerke || value == davonVermerke) {
                        OnPropertyChanged("ListItems");
                    }
                }
            }
        }

        /// <summary>
        /// Maps the current index to its lazily built root. An index outside the enum throws
        /// ArgumentOutOfRangeException from the lookup.
        /// </summary>
        public TargetViewModel CurrentTreeRoot {
            get {
                return GetTargetViewModelByTreeToGetElements((TreeToGetElements) currentTree);
            }
        }

        #endregion current tree prrperties
        public ObservableCollection<ItemViewModel> ListItems
        {
            get
            {
                // The DavonVermerke list offers every account not yet tied to a mapping-7
                // assignment. Accounts already placed in other trees therefore stay available
                // here.
                if (CurrentTree == (int) TreeToGetElements.DavonVermerke)
                {
                    if (allListItems == null)
                    {
                        var davonVermerkeAssignments = repository.GetAssignmentsFor(7);
                        allListItems = new ObservableCollection<ItemViewModel>();
                        IEnumerable<ItemViewModel> newItems = repository.Accounts.OrderBy(item => item.Number)
                            .Where(element => !davonVermerkeAssignments.Any(t => t.AccountId == element.Id))
                            .Select(element => new ItemViewModel(element, repository));
                        foreach (var item in newItems) {
                            allListItems.Add(item);
                        }

                        allListItems.CollectionChanged += (sender, arg) => {
                            if (arg.NewItems != null && arg.Action == NotifyCollectionChangedAction.Add) {
                                foreach (ItemViewModel news in arg.NewItems) {
                                }
                            }
                        };
                    }
                    return allListItems;
                }

                // Reading the list for any other tree drops the DavonVermerke cache, so the next
                // visit there rebuilds it from the current assignments.
                allListItems = null;
                if (listItems == null)
                {
                    // Mapping-7 assignments are subtracted from all assignments, so an account is
                    // hidden once it has any other assignment. Example: an account assigned only
                    // to a mapping-7 document still appears in this list, while one assigned to
                    // any other document does not.
                    List<AccountToWpDocumentAssignment> davonVermerkeAssignments =
                        repository.GetAssignmentsFor(7); //take all accounts with WpDefaultDocument DavonVermerk
                    IEnumerable<AccountToWpDocumentAssignment> assignments =
                        repository.AccountToWpDocumentAssignments.Except(davonVermerkeAssignments);
                    listItems = new ObservableCollection<ItemViewModel>();

                    // The list is ordered by account number. RemFromTree keeps this order when it
                    // puts items back.
                    IEnumerable<ItemViewModel> newItems = repository.Accounts.OrderBy(item => item.Number)
                        .Where(element => !assignments.Any(t => t.AccountId == element.Id))
                        .Select(element => new ItemViewModel(element, repository));
                    foreach (var item in newItems)
                    {
                        listItems.Add(item);
                    }
                }
                return listItems;
            }
        }

        public TargetViewModel BilanzAktivRootTree
        {
            get
            {
                if (bilanzAktivRootTree == null)
                {
                    bilanzAktivRootTree = new TargetViewModel(repository, null, TreeToGetElements.BilanzAktiv);
                }
                return bilanzAktivRootTree;
            }
        }

        public TargetViewModel BilanzPassivRootTree
        {
            get
            {
                if (bilanzPassivRootTree == null)
                {
                    bilanzPassivRootTree = new TargetViewModel(repository, null, TreeToGetElements.BilanzPassiv);
                }
                return bilanzPassivRootTree;
            }
        }

        public TargetViewModel GuVRootTree
        {
            get
            {
                if (guVRootTree == null)
                {
                    // ParentLevel of the created node is raised before its children are read. The
                    // property then exposes the first child instead of the created node, and that
                    // child's children are loaded eagerly. First() throws if the GuV root has no
                    // child.
                    guVRootTree = new TargetViewModel(repository, null, TreeToGetElements.GuV);
                    // include fictious bilanz string
                    ++guVRootTree.ParentLevel;
                    guVRootTree = (TargetViewModel)guVRootTree.Children.First();
                    guVRootTree.ForceLoadChildren();
                }

                return guVRootTree;
            }
        }

        public TargetViewModel DebitorRootTree
        {
            get
            {
                if (debitorRootTree == null)
                {
                    // The first child is loaded and expanded right away, so it opens visible.
                    // First() throws InvalidOperationException when the root has no child.
                    debitorRootTree = new TargetViewModel(repository, null, TreeToGetElements.Debitor);
                    // explicit expand first child: kred or deb
                    var child = (TargetViewModel)debitorRootTree.Children.First();
                    child.ForceLoadChildren();
                    child.IsExpanded = true;
                }
                return debitorRootTree;
            }
        }

        public TargetViewModel KreditorRootTree
        {
            get
            {
                if (kreditorRootTree == null)
                {
                    // Same as the debtor root: the first child is loaded and expanded on creation,
                    // and First() throws when there is none.
                    kreditorRootTree = new TargetViewModel(repository, null, TreeToGetElements.Kreditor);
                    // explicit expand first child: kred or deb
                    var child = (TargetViewModel)kreditorRootTree.Children.First();
                    child.ForceLoadChildren();
                    child.IsExpanded = true;
                }
                return kreditorRootTree;
            }
        }

        public TargetViewModel NotAssignedRootTree
        {
            get
            {
                if (notAssignedRootTree == null)
                {
                    // The first child is loaded and expanded on creation. First() throws when the
                    // root has no child.
                    notAssignedRootTree = new TargetViewModel(repository, null, TreeToGetElements.NotAssigned);
                    // explicit expand first child
                    var child = (TargetViewModel)notAssignedRootTree.Children.First();
                    child.ForceLoadChildren();
                    child.IsExpanded = true;
                }
                return notAssignedRootTree;
            }
        }

        public TargetViewModel DavonVermerkeRootTree
        {
            get
            {
                if (davonVermerkeRootTree == null)
                {
                    davonVermerkeRootTree = new TargetViewModel(repository, null, TreeToGetElements.DavonVermerke);
                }
                return davonVermerkeRootTree;
            }
        }

        public TargetViewModel VirtualSumRootTree
        {
            get
            {
                if (virtualSumRootTree == null) {
                    // The virtual sum tree is loaded and expanded at its top level as soon as it
                    // is created.
                    virtualSumRootTree = new TargetViewModel(repository, null, TreeToGetElements.VirtualSum);
                    virtualSumRootTree.ForceLoadChildren();
                    virtualSumRootTree.IsExpanded = true;
                }
                return virtualSumRootTree;
            }
        }

        /// <summary>
        /// Typed view of the selection. It is null when nothing is selected or the selection is not
        /// a TreeViewItemViewModel.
        /// </summary>
        private TreeViewItemViewModel TreeSelectedItem
        {
            get { return TreeViewSelectedItem as TreeViewItemViewModel; }
        }

        public ItemViewModel ListSelectedItem
        {
            get { return listSelectedItem; }
            set
            {
                // Raising ListSelectedItem makes the InitEvents handler re-query the move, create
                // and delete commands.
                if (value != listSelectedItem)
                {
                    listSelectedItem = value;
                    OnPropertyChanged("ListSelectedItem");
                }
            }
        }

        public object TreeViewSelectedItem
        {
            get { return treeViewSelectedItem; }
            set
            {
                // InitEvents already re-queries the general commands for this name. Cut and paste
                // are refreshed here as well because they also depend on the selection.
                if (value != treeViewSelectedItem)
                {
                    treeViewSelectedItem = value;
                    OnPropertyChanged("TreeViewSelectedItem");
                    CutTargetItems.RaiseCanExecuteChanged();
                    PasteTargetItems.RaiseCanExecuteChanged();
                }
            }
        }

        public string Jahr
        {
            get
            {
                // Builds a two-line header from the accounting year's Stichtag: three non-breaking
                // spaces (U+00A0) and the euro sign, then the year. A Stichtag in year N gives
                // that prefix, a newline and N. Without a Stichtag the header reads "Jahr?".
                DateTime? date = WpSingleton.Instance.JahresabschlussForAccounting.Stichtag;
                char noppes = Convert.ToChar(0x00A0);
                return date.HasValue
                    ? String.Format("{0}{0}{0}€\n{1}", noppes, date.Value.Year.ToString())
                    : "Jahr?";
            }
        }
        #endregion properties

        #region command properties
        public DelegateCommand<Window> CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    // The window to close arrives as the command parameter and is closed directly.
                    closeCommand = new DelegateCommand<Window>((Window w) => w.Close());
                }
                return closeCommand;
            }
        }

        public DelegateCommand ImportCommand
        {
            get
            {
                if (importCommand == null)
                {
                    importCommand = new DelegateCommand(ImportAccounts);
                }
                return importCommand;
            }
        }

        public DelegateCommand TransferAccountsCommand
        {
            get
            {
                if (transferAccountsCommand == null)
                {
                    // Enabled only while the open Jahresabschluss is also the accounting one, as
                    // checked by TransferCanExecute.
                    transferAccountsCommand = new DelegateCommand(TransferAccounts, TransferCanExecute);    
                }
                return transferAccountsCommand;
            }
        }

        public DelegateCommand TransferDavonCommand
        {
            get
            {
                if (transferDavonCommand == null)
                {
                    // Shares TransferCanExecute with the accounts transfer. It differs only in the
                    // flag passed to TransferAssignments.
                    transferDavonCommand = new DelegateCommand(TransferDavon, TransferCanExecute);
                }
                return transferDavonCommand;
            }
        }

        public DelegateCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new DelegateCommand(Save);
                }
                return saveCommand;
            }
        }

        public DelegateCommand MoveToTreeCommand
        {
            get
            {
                if (moveToTreeCommand == null)
                {
                    moveToTreeCommand = new DelegateCommand(MoveItemsFromListToTree, MoveToTreeCanExecute);
                }
                return moveToTreeCommand;
            }

        }

        public DelegateCommand MoveToListCommand
        {
            get
            {
                if (moveToListCommand == null)
                {
                    moveToListCommand = new DelegateCommand(MoveItemsFromTreeToList, MoveToListCanExecute);
                }
                return moveToListCommand;
            }
        }

        public DelegateCommand MoveAllToListCommand
        {
            get
            {
                if (moveAllToListCommand == null)
                {
                    moveAllToListCommand = new DelegateCommand(MoveAllItemsFromTreeToList);
                }
                return moveAllToListCommand;
            }
        }

        public DelegateCommand CollapseTreeCommand
        {
            get
            {
                if (collapseTreeCommand == null)
                {
                    // Collapses every node under the current root, loading all levels first.
                    collapseTreeCommand = new DelegateCommand(() =>
                    {
                        TargetViewModel root = CurrentTreeRoot;
                        CollapseExpandAll(root, false);
                    });
                }
                return collapseTreeCommand;
            }
        }

        public DelegateCommand ExpandTreeCommand
        {
            get
            {
                if (expandTreeCommand == null)
                {
                    expandTreeCommand = new DelegateCommand(() => {
                        TargetViewModel root = CurrentTreeRoot;
                        CollapseExpandAll(root, true);
                    });
                }
                return expandTreeCommand;
            }
        }

        public DelegateCommand CreateNewItem
        {
            get
            {
                if (createNewItem == null)
                {
                    createNewItem = new DelegateCommand(() =>
                    {
                        // Adds a child named "Neue Position" to the selected target.
                        // CreateNewItemCanExecute limits this to targets one level above leaf
                        // targets.
                        if (TreeViewSelectedItem is TargetViewModel)
                        {
                            var target = TreeViewSelectedItem as TargetViewModel;
                            WpDocument doc = target.GetInnerWpDocument();
                            target.AddItem("Neue Position");
                        }
                    }, CreateNewItemCanExecute);
                }
                return createNewItem;
            }
        }

        public DelegateCommand CreateNewCategory
        {
            get
            {
                if (createNewCategory == null)
                {
                    createNewCategory = new DelegateCommand(() =>
                    {
                        // A root without its own document that wraps exactly one target child
                        // passes the new category to that child. Example: a root with doc == null
                        // and one TargetViewModel child gets the category under that child; with
                        // two children it goes under the root itself.
                        TargetViewModel root = CurrentTreeRoot;
                        WpDocument doc = root.GetInnerWpDocument();
                        if ((doc == null) && root.Children.Count == 1 && root.Children[0] is TargetViewModel)
                        {
                            root = (root.Children[0]) as TargetViewModel;
                        }
                        root.AddCategory("Neue Hauptposition");
                    }, CreateNewCategoryCanExecute);
                }
                return createNewCategory;
            }
        }

        public DelegateCommand DeleteTarget
        {
            get
            {
                if (deleteTarget == null)
                {
                    deleteTarget = new DelegateCommand(() =>
                    {
                        // Order matters: the node is detached from its parent first. Then every
                        // item in its subtree goes back to the list through RemFromTree, which
                        // drops its assignments. Only after that is the document deleted from the
                        // repository.
                        TargetViewModel target = (TreeSelectedItem as TargetViewModel);
                        TargetViewModel root = CurrentTreeRoot;
                        if (target != null && root != null)
                        {
                            target.Parent.Children.Remove(target);
                            MoveAllItemsFromTreeToList(target);
                            repository.DeleteWpDocument(target.GetInnerWpDocument());
                        }
                    }, DeleteTargetCanExecute);
                }

                return deleteTarget;
            }
        }

        public DelegateCommand RenameNode
        {
            get
            {
                if (renameNode == null)
                {
                    renameNode = new DelegateCommand(() => {
                        // Opens the document editor for the selected target. Selected items are
                        // ignored.
                        TargetViewModel target = (TreeSelectedItem as TargetViewModel);
                        if (target != null)
                        {
                            EditDocumentWindow.ShowWindow(target);
                        }
                    });
                }

                return renameNode;
            }
        }

        public DelegateCommand CutTargetItems
        {
            get
            {
                if (cutTargetItems == null)
                {
                    cutTargetItems = new DelegateCommand(() =>
                    {
                        TargetViewModel target = (TreeSelectedItem as TargetViewModel);
                        if (target != null)
                        {
                            // Only direct item children are taken, not items in nested targets.
                            // Nothing is detached at this point; the paste does that.
                            _cutItems = (from t in target.Children where t is ItemViewModel select t as ItemViewModel)
                                .ToList();
                        }
                    }, CutTargetItemsCanExecute);
                }

                return cutTargetItems;
            }
        }

        public DelegateCommand PasteTargetItems
        {
            get
            {
                if (pasteTargetItems == null)
                {
                    pasteTargetItems = new DelegateCommand(() =>
                    {
                        // The source parent is read from the first cut item before the move. The
                        // paste target comes from the current selection, which is the same target
                        // MoveItemsToTree computes.
                        TargetViewModel parentResult = null;
                        if (_cutItems != null && _cutItems.Count > 0)
                        {
                            parentResult = _cutItems[0].Parent as TargetViewModel;
                        }
                        TargetViewModel pasteTarget = GetMoveToTreeTarget();
                        MoveItemsToTree(_cutItems);
                        if (parentResult != null && pasteTarget != null)
                        {
                            // After the move, the items that reached the target are removed from
                            // the virtual source node and its total is recalculated.
                            foreach (var item in _cutItems)
                            {
                                // The sign check accepts or vetoes the whole batch. On a veto no
                                // item reaches the target, so all stay under the source. Otherwise
                                // each item found in the target is removed from the source.
                                if (pasteTarget.Children.Contains(item))
                                    parentResult.Children.Remove(item);
                            }
                            parentResult.OnTotalChanged();
                        }
                        // The clipboard is cleared in every case, so paste stays disabled until
                        // the next cut.
                        _cutItems = null;
                    }, PasteTargetItemsCanExecute);
                }

                return pasteTargetItems;
            }
        }

        #endregion command properties
        /// <summary>
        /// Every call goes through the lazy root properties, so looking a tree up also builds it on
        /// first use.
        /// </summary>
        public TargetViewModel GetTargetViewModelByTreeToGetElements(TreeToGetElements type)
        {
            switch (type) {
                case TreeToGetElements.BilanzAktiv:
                    return BilanzAktivRootTree;
                case TreeToGetElements.BilanzPassiv:
                    return BilanzPassivRootTree;
                case TreeToGetElements.GuV:
                    return GuVRootTree;
                case TreeToGetElements.Debitor:
                    return DebitorRootTree;
                case TreeToGetElements.Kreditor:
                    return KreditorRootTree;
                case TreeToGetElements.NotAssigned:
                    return NotAssignedRootTree;
                case TreeToGetElements.DavonVermerke:
                    return DavonVermerkeRootTree;
                case TreeToGetElements.VirtualSum:
                    return VirtualSumRootTree;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        public DelegateCommand EditListViewSelectedItemCommand
        {
            get
            {
                if (editListViewSelectedItemCommand == null)
                {
                    // Does nothing when no list item is selected, since EditItem ignores null.
                    editListViewSelectedItemCommand = new DelegateCommand(() => {
                        EditItem(ListSelectedItem);
                    });
                }
                return editListViewSelectedItemCommand;
            }
        }

        public DelegateCommand EditTreeViewSelectedItemCommand
        {
            get
            {
                if (editTreeViewSelectedItemCommand == null)
                {
                    editTreeViewSelectedItemCommand = new DelegateCommand(() => {
                        // A target opens the document editor. Anything else is cast to
                        // ItemViewModel; a selection that is not an item becomes null and is
                        // ignored.
                        if (TreeSelectedItem is TargetViewModel) {
                            EditDocumentWindow.ShowWindow(TreeSelectedItem as TargetViewModel);
                        } else {
                            EditItem(TreeSelectedItem as ItemViewModel);
                        }
                    });
                }
                return editTreeViewSelectedItemCommand;
            }
        }

        #region interfaces and delegates

        /// <summary>
        /// Chooses where moved items land. A selected target is used only if it is a leaf; a
        /// selected non-leaf target yields null and disables moving. With no target selected, trees
        /// with an index above 2 fall back to their root, or to the root's first child when the
        /// root has no document. Example: with nothing selected in tree 3 and a root without a
        /// document, the result is that root's first child; in tree 1 the result is null.
        /// </summary>
        public TargetViewModel GetMoveToTreeTarget()
        {
            if ((TreeSelectedItem != null) && (TreeSelectedItem is TargetViewModel))
            {
                var tvm = TreeSelectedItem as TargetViewModel;
                if (tvm.IsTargetLeaf)
                {
                    return tvm;
                }
                return null;
            }

            if (CurrentTree > 2) {
                TargetViewModel root = CurrentTreeRoot;
                if (root != null && root.GetInnerWpDocument() == null)
                {
                    root.ForceLoadChildren();
                    root = root.Children.FirstOrDefault() as TargetViewModel;
                }
                return root;
            }
            return null;
        }

        /// <summary>
        /// Handlers receive the batch, the target and one shared CancelEventArgs. Setting Cancel
        /// vetoes the whole batch.
        /// </summary>
        public delegate void ShouldMoveItemsToTreeHandler(List<ItemViewModel> accounts, TargetViewModel target, CancelEventArgs args);

        #endregion
        #region command handlers

        private bool TransferCanExecute()
        {
            // True only when the open Jahresabschluss is also the one the accounting data belongs
            // to, compared by Id.
            return (WpSingleton.Instance.CurrentJahresabschluss.Id == WpSingleton.Instance.JahresabschlussForAccounting.Id);
        }

        private bool MoveToTreeCanExecute()
        {
            // Needs a selected list item and a non-null target from GetMoveToTreeTarget.
            return ((ListSelectedItem != null) && (GetMoveToTreeTarget() != null));
        }

        private bool MoveToListCanExecute()
        {
            return (TreeSelectedItem != null) && (TreeSelectedItem is ItemViewModel);
        }

        private bool CreateNewItemCanExecute()
        {
            bool result = false;
            // Allowed in trees with an index below 3 and in DavonVermerke. It also needs a
            // selected non-leaf target whose first child is a leaf target, which is the level
            // directly above the leaves.
            if (CurrentTree < 3 || CurrentTree == (int)TreeToGetElements.DavonVermerke)
            {
                if ((TreeSelectedItem != null) && (TreeSelectedItem is TargetViewModel))
                {
                    var target = TreeSelectedItem as TargetViewModel;
                    result = !target.IsTargetLeaf && ((target.Children[0] as TargetViewModel).IsTargetLeaf);
                }
            }
            return result;
        }

        private bool CreateNewCategoryCanExecute()
        {
            // Categories may be added only in trees with an index below 2 and in DavonVermerke.
            return (CurrentTree < 2 || CurrentTree == (int)TreeToGetElements.DavonVermerke);
        }

        private bool DeleteTargetCanExecute()
        {
            bool result = false;

            if ((TreeSelectedItem != null) && (TreeSelectedItem is TargetViewModel))
            {
                var target = TreeSelectedItem as TargetViewModel;
                // Only documents whose default id is UserDefined may be deleted.
                result = (target.GetInnerWpDocument().WpDefaultDocumentId == WpDefaultDocumentGuid.UserDefined);
            }
            return result;
        }

        private bool CutTargetItemsCanExecute()
        {
            bool result = false;
            // Cutting is offered only in virtual trees; pasting, below, only outside them.
            if (TreeSelectedItem != null && CurrentTreeRoot.IsVirtualTree)
            {
                result = true;
            }
            return result;
        }

        private bool PasteTargetItemsCanExecute()
        {
            bool result = false;
            // Requires a non-virtual tree other than DavonVermerke, a selected leaf target and a
            // non-empty clipboard.
            if (TreeSelectedItem != null && !CurrentTreeRoot.IsVirtualTree && CurrentTree != (int)TreeToGetElements.DavonVermerke)
            {
                result = TreeSelectedItem is TargetViewModel;
                if (result)
                {
                    var target = TreeSelectedItem as TargetViewModel;
                    result = target.IsTargetLeaf && (_cutItems != null && _cutItems.Count > 0);
                }
            }
            return result;
        }
        #endregion command handlers
        #region methods

        /// <summary>
        /// Re-queries the commands that depend on the selection. InitEvents calls it when either
        /// selection changes.
        /// </summary>
        private void RaiseAllCommandsCanExecuteChange()
        {
            MoveToTreeCommand.RaiseCanExecuteChanged();
            MoveToListCommand.RaiseCanExecuteChanged();
            CreateNewCategory.RaiseCanExecuteChanged();
            CreateNewItem.RaiseCanExecuteChanged();
            DeleteTarget.RaiseCanExecuteChanged();
        }
        #region constructor helper

        private void InitEvents()
        {
            // A selection change re-queries the commands. A tree switch selects the first node
            // already flagged IsSelected under the new root, or null if there is none; assigning
            // it raises TreeViewSelectedItem in turn.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "ListSelectedItem" || e.PropertyName == "TreeViewSelectedItem")
                {
                    RaiseAllCommandsCanExecuteChange();
                }
                else if (e.PropertyName == "CurrentTree")
                {
                    TargetViewModel root = CurrentTreeRoot;
                    if (root != null)
                    {
                        TreeViewSelectedItem = GetSelectedItemsFromTree(root).FirstOrDefault();
                    }
                }
            };

            // Removal requests raised through the static EventServices event go to
            // RemoveItemFromTree. That method ignores anything that is not an item with a target
            // parent.
            EventServices.DeleteEntityFromTree += (sender, e) => {
                RemoveItemFromTree(e.ViewModel);
            };
        }
        #endregion constructor helper

        public event ShouldMoveItemsToTreeHandler ShouldMoveItemsToTree;

        /// <summary>
        /// Invokes every handler with one shared CancelEventArgs. The move is allowed unless Cancel
        /// is true after all handlers have run, so a later handler can override an earlier one.
        /// With no handler the result is true.
        /// </summary>
        public bool CanMoveItemsToTree(List<ItemViewModel> accounts, TargetViewModel target)
        {
            var args = new CancelEventArgs();
            var handler = ShouldMoveItemsToTree;
            if (handler != null)
            {
                handler(accounts, target, args);
            }
            return !args.Cancel;
        }

        /// <summary>
        /// A null or empty list, or a null target, does nothing. The target is expanded even when
        /// the check vetoes; on approval each item is added once through AddToTree.
        /// </summary>
        public void MoveItemsToTree(List<ItemViewModel> listOfSelectedItems)
        {
            if (listOfSelectedItems != null && listOfSelectedItems.Count > 0)
            {
                TargetViewModel target = GetMoveToTreeTarget();
                if (target != null)
                {
                    bool adding = CanMoveItemsToTree(listOfSelectedItems, target);
                    target.IsExpanded = true;
                    if (adding) {
                        foreach (ItemViewModel item in listOfSelectedItems) {
                            AddToTree(item, target);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the user to confirm assignments whose values have an unexpected sign for the target
        /// document. For mapping 3 it also copies last year's values. The first negative and the
        /// first positive account are picked once, and a value of zero counts as neither.
        /// </summary>
        private void MainViewModel_ShouldMoveItemsToTree(List<ItemViewModel> accounts, TargetViewModel target, CancelEventArgs args)
        {
            if (accounts != null && target != null)
            {
                WpDocument wpdoc = target.GetInnerWpDocument();
                if (wpdoc != null)
                {
                    string message = null;
                    ItemViewModel negAccountValue =
                          accounts.FirstOrDefault(ac => ac.Value < 0);

                    ItemViewModel posAccountValue =
                          accounts.FirstOrDefault(ac => ac.Value > 0);
                    // NichtZugewiesen targets warn for any non-zero value. Example: accounts with
                    // values 0 and -50 give negAccountValue = -50, so the warning appears.
                    if (wpdoc.WpDefaultDocumentId == WpDefaultDocumentGuid.NichtZugewiesen && (posAccountValue != null || negAccountValue != null))
                    {
                        message = "Nur ein Positionswert von 0 sollte als nicht zugewiesen markiert werden. Dennoch zuweisen?";
                    }
                    else if (wpdoc.MappingOrDefault == 1)
                    {
                        // Mapping 1, whose message names an Aktiva position, warns when a negative
                        // value is assigned.
                        if (negAccountValue != null)
                        {
                            message = string.Format(
                                "Einer Bilanz-Aktiva-Position soll ein nicht positiver Wert {0:n}€ zugewiesen werden.\nIst dies korrekt?",
                                negAccountValue.Value);
                        }
                    }
                    else if (wpdoc.MappingOrDefault == 2)
                    {
                        // Mapping 2, whose message names a Passiva position, warns when a positive
                        // value is assigned.
                        if (posAccountValue != null)
                        {
                            message = string.Format("Einer Bilanz-Passiva-Position soll ein nicht negativer Wert {0:n}€ zugewiesen werden.\nIst dies korrekt?", posAccountValue.Value);
                        }
                    }
                    else if (wpdoc.MappingOrDefault == 3)
                    {
                        // Mapping 3 has no fixed sign; the document name decides, compared
                        // case-insensitively. Income words (erlös, aktiviert, ertrag, erträge)
                        // warn on a positive value. Expense words (aufwand, aufwend, "auf " with
                        // its trailing space, Löhne) warn on a negative one. An empty name gives
                        // no warning.
                        string target_Name = wpdoc.UserdefinedNameOrDefault;
                        if (!string.IsNullOrEmpty(target_Name))
                        {
                            if (
                                target_Name.IndexOf("erlös", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                target_Name.IndexOf("aktiviert", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                target_Name.IndexOf("ertrag", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                target_Name.IndexOf("erträge", StringComparison.OrdinalIgnoreCase) >= 0
                                )
                            {
                                if (posAccountValue != null)
                                {
                                    message = string.Format("Einer GuV-Ertrags-Position soll ein nicht negativer Wert {0:n}€ zugewiesen werden.\nIst dies korrekt?", posAccountValue.Value);
                                }
                            }

                            // The expense check runs only if the income check produced no message.
                            // Example: a name holding both "ertrag" and "aufwand", with accounts
                            // +10 and -10, shows only the income warning.
                            if (message == null && (
                               target_Name.IndexOf("aufwand", StringComparison.OrdinalIgnoreCase) >= 0 ||
                               target_Name.IndexOf("aufwend", StringComparison.OrdinalIgnoreCase) >= 0 ||
                               target_Name.IndexOf("auf ", StringComparison.OrdinalIgnoreCase) >= 0 ||
                               target_Name.IndexOf("Löhne", StringComparison.OrdinalIgnoreCase) >= 0
                               ))
                            {
                                if (negAccountValue != null)
                                {
                                    message = string.Format(
                                        "Einer GuV-Aufwands-Position soll ein nicht positiver Wert {0:n}€ zugewiesen werden.\nIst dies korrekt?",
                                        negAccountValue.Value);
                                }
                            }
                        }
                    }
                    if (!String.IsNullOrEmpty(message))
                    {
                        // Any answer other than Yes cancels the whole batch.
                        SynMessageBoxResult result = SynMessageBox.Show(message, "Warnung", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                        args.Cancel = (result != SynMessageBoxResult.Yes);
                    }

                    // For approved mapping-3 moves, each account's PreviousValue is taken from
                    // last year's account with the same number. Accounts without a match keep
                    // their value. This runs before the items are added, and also when no warning
                    // was shown.
                    if (wpdoc.MappingOrDefault == 3 && !args.Cancel)
                    {
                        Jahresabschluss previousJap = repository.UnitOfWork.Jahresabschlusses.FirstOrDefault(ja => ja.Id == WpSingleton.Instance.JahresabschlussForAccounting.PreviousJahresabschlussId);
                        if (previousJap != null)
                        {
                            foreach (var model in accounts)
                            {
                                var act = model.Account;
                                var olderAccount = previousJap.Accounts.FirstOrDefault(acc => acc.Number == act.Number);
                                if (olderAccount != null)
                                {
                                    act.PreviousValue = olderAccount.Value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The selection is copied before moving because AddToTree removes items from ListItems,
        /// which the lazy selection query reads.
        /// </summary>
        private void MoveItemsFromListToTree()
        {
            List<ItemViewModel> itemsToMove = GetSelectedItemsFromList().ToList();
            MoveItemsToTree(itemsToMove);
        }


        private void MoveItemsFromTreeToList()
        {
            TargetViewModel curr_root = CurrentTreeRoot;
            // The selection is copied to a list first because RemFromTree changes the Children
            // collections that the lazy walk enumerates. Only items whose parent is a target are
            // moved back.
            List<TreeViewItemViewModel> selectedItemsFromTree = GetSelectedItemsFromTree(curr_root).ToList();
            foreach (TreeViewItemViewModel item in selectedItemsFromTree)
            {
                if (item is ItemViewModel && item.Parent is TargetViewModel)
                {
                    RemFromTree(item as ItemViewModel, item.Parent as TargetViewModel);
                }
            }
        }

        private void MoveAllItemsFromTreeToList()
        {
            TargetViewModel root = CurrentTreeRoot;
            MoveAllItemsFromTreeToList(root);
        }

        /// <summary>
        /// Returns every item below root, at any depth, to the list. The snapshot keeps the tree
        /// walk apart from the removals.
        /// </summary>
        private void MoveAllItemsFromTreeToList(TargetViewModel root)
        {
            List<ItemViewModel> selectedItemsFromTree = GetAllImportItemsFromTree(root).ToList();
            foreach (ItemViewModel item in selectedItemsFromTree)
            {
                if (item.Parent is TargetViewModel)
                {
                    RemFromTree(item, item.Parent as TargetViewModel);
                }
            }
        }

        public void RemoveItemFromTree(TreeViewItemViewModel item)
        {
            if (item is ItemViewModel) {
                var itemViewModel = item as ItemViewModel;
                if (itemViewModel.Parent is TargetViewModel)
                {
                    RemFromTree(itemViewModel, item.Parent as TargetViewModel);
                }
            }
        }

        /// <summary>
        /// Loads and visits the whole subtree depth-first, setting the children before their
        /// parent.
        /// </summary>
        private void CollapseExpandAll(TreeViewItemViewModel tree, bool expand)
        {
            if (tree != null)
            {
                tree.ForceLoadChildren();
                foreach (var child in tree.Children)
                {
                    CollapseExpandAll(child, expand);
                }
                tree.IsExpanded = expand;
            }
        }

        private void EditItem(ItemViewModel item)
        {
            if (item != null)
            {
                EditItemWindow.ShowEditWindow(item);
            }
        }

        /// <summary>
        /// Flow: choose a file, confirm replacing existing data, find the reader type by full name
        /// among all loaded types, read the file, then replace all accounts and assignments and
        /// refresh. Cancelling the dialog does nothing, and the progress window is shown only after
        /// confirmation.
        /// </summary>
        private void ImportAccounts()
        {
            var progressWindow = new ProgressInfoWindow();
            progressWindow.Height *= 0.6;
            progressWindow.Width *= 0.75;

            // Progress runs on a scale of 0 to 5. It starts at 5/15, advances by 5/(n+1) per
            // account and is set to 5 after saving. Example: n = 4 accounts give 0.333 + 4 × 1 =
            // 4.333 before the final jump to 5.
            double maxValue = 5.0;
            progressWindow.Reset(0, maxValue);
            progressWindow.AddBoldMessage("Der Datenimport wurde gestartet.");
            progressWindow.AddMessage(" ");
            progressWindow.CanClose = false;

            List<Account> accounts = null;
            bool openFile = true;
            
            var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = "Import-Datei(en) auswählen";
            openFileDialog.Filter = "DATEV pro (*.*)|*.*";
            openFileDialog.Multiselect = false;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Existing accounts trigger a confirmation. Declining leaves openFile false, so
                // the repository stays as it is.
                if (repository.Accounts.Count > 0)
                {
                    SynMessageBoxResult result = SynMessageBox.Show("Es wurden schon Kontendaten importiert. Ein neuer Import löscht alle bisherigen Daten und Zuordnungen.\nMöchten Sie dennoch fortfahren?",
                                                                   "Kontendaten bereits vorhanden", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                    openFile = (result == SynMessageBoxResult.Yes);
                }

                if (openFile)
                {
                    progressWindow.ProgressValue = (maxValue / 15);
                    progressWindow.Show();
                }

                try
                {
                    // Scans all loaded assemblies for concrete IAccountReader types. GetTypes can
                    // throw ReflectionTypeLoadException, which the outer catch handles; that ends
                    // the whole scan, possibly with accounts still null.
                    var baseType = typeof (IAccountReader);
                    IEnumerable<Type> types =
                        AppDomain.CurrentDomain.GetAssemblies().ToList().SelectMany(s => s.GetTypes()).Where(
                            p => baseType.IsAssignableFrom(p) && !p.IsInterface);

                    foreach (Type t in types)
                    {
                        if (!string.IsNullOrEmpty(t.FullName))
                        {
                            // Only the reader with this exact full name is instantiated. The file
                            // is opened read-only and passed on as a one-element stream list.
                            if (t.FullName.Equals("GarlaLio.AccountingImport.Readers.DatevProAccountReader"))
                            {
                                try
                                {
                                    var stream = new FileStream(openFileDialog.FileName, FileMode.Open,
                                        FileAccess.Read);
                                    var datevStreams = new List<Stream>(new Stream[] {stream});

                                    var datevProReader = Activator.CreateInstance(t) as IAccountReader;
                                    if (datevProReader != null)
                                    {
                                        accounts = datevProReader.readAccountData(datevStreams);
                                    }
                                }
                                catch (FileFormatException ffe)
                                {
                                    // A format error clears openFile, so the old data survives and
                                    // nothing is saved.
                                    openFile = false;
                                    progressWindow.AddErrorMessage("Datei " + openFileDialog.FileName + " entspricht vom Aufbau nicht dem DATEV pro Format");
                                    Logger.Fatal(ffe);
                                }
                            }

                            // This block sits inside the type loop, so it runs for each reader
                            // type visited after accounts were read. The pause per account is
                            // 10000/n ms, plus 2 when that is below 10. Example: n = 500 gives 20
                            // ms; n = 2000 gives 5 + 2 = 7 ms.
                            if (openFile && accounts != null && accounts.Count > 0)
                            {
                                int sleepValue = 10000 / accounts.Count;
                                if (sleepValue < 10)
                                    sleepValue += 2;
                                for (int i = 0; i < accounts.Count; ++i)
                                {
                                    System.Threading.Thread.Sleep(sleepValue);
                                    progressWindow.ProgressValue += (maxValue/(accounts.Count + 1));
                                }
                                progressWindow.AddBoldMessage("Der Import wurde erfolgreich abgeschlossen.");
                            }
                        }
                    }
                }
                catch (ReflectionTypeLoadException ex)
                {
                    Logger.Fatal(ex);
                }

                // While openFile is true, all accounts and assignments are removed even if the
                // reader returned nothing. New accounts are loaded and saved only when some were
                // read.
                if (openFile)
                {
                    repository.RemoveAllAccountsAndAssignments();
                    if (accounts != null && accounts.Count > 0)
                    {
                        repository.LoadAccounts(accounts);
                        repository.SaveAll();
                        progressWindow.ProgressValue = maxValue;
                        progressWindow.AddBoldMessage("Die neuen Werte wurden gespeichert.");
                    }
                    else
                    {
                        Console.WriteLine("NOTHING to import");
                    }
                }
                else
                {
                    Console.WriteLine("Import canceled");
                }

                // Every path past the dialog closes the window after a 1.5 second pause, and
                // RefreshAll rebuilds the lists from the repository.
                progressWindow.CanClose = true;
                System.Threading.Thread.Sleep(1500);
                progressWindow.Close();
                progressWindow = null;
                RefreshAll();
            }
        }

        private void TransferAccounts()
        {
            TransferAssignments(false);
        }
        private void TransferDavon()
        {
            TransferAssignments(true);
        }

        /// <summary>
        /// Copies last year's account assignments to this year's documents by matching account
        /// numbers and default document ids. With the flag set it handles mapping-7 assignments;
        /// otherwise it handles mappings up to 3.
        /// </summary>
        private void TransferAssignments(bool _isDavon)
        {
            bool transferAcounts = true;
            // Without imported accounts the user is informed, and the rest of the method does
            // nothing.
            if (repository.Accounts.Count <= 0)
            {
                transferAcounts = false;
                SynMessageBox.Show("Es wurden noch keine Konten importiert.\nBitte bearbeiten Sie zunächst den Menüpunkt Buchungsdaten einlesen", 
                    "Kontendaten noch nicht vorhanden", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
            }

            int assignmentCount = 0;
            if(_isDavon)
                assignmentCount = repository.AccountToWpDocumentAssignments.Count(awd => awd.WpDocument.Mapping == 7);
            else
                assignmentCount = repository.AccountToWpDocumentAssignments.Count(awd => awd.WpDocument.Mapping <= 3);

            // Existing assignments of the same kind need confirmation. On Yes they are removed
            // before copying; on No the transfer stops.
            if (transferAcounts && assignmentCount > 0)
            {
                SynMessageBoxResult result = SynMessageBox.Show("Es wurden schon Konten zugeordnet. Ein neuer Transfer löscht alle bisherigen Zuordnungen.\nMöchten Sie dennoch fortfahren?",
                                                               "Kontenzuordnungen bereits vorhanden", SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                if (result == SynMessageBoxResult.Yes)
                {
                    if (_isDavon)
                        repository.RemoveAssignments(new List<int> {(int) TreeToGetElements.DavonVermerke});
                    else
                        repository.RemoveAssignments(new List<int>(){1, 2, 3});
                    transferAcounts = true;
                }
                else
                {
                    transferAcounts = false;
                }
            }

            if (transferAcounts) {
                var assignmentDictionary = new Dictionary<int, Guid>();
                var dictionaryValues = new Dictionary<int, double>();
                // Only the lookup of this year's Jahresabschluss uses this unit of work. The
                // assignment and document queries go through the repository's unit of work.
                using (var uow = WpSingleton.Instance.DbContext.CreateUnitOfWork())
                {

                    Jahresabschluss jap = uow.Jahresabschlusses.FirstOrDefault(
                        ja => ja.Id == WpSingleton.Instance.JahresabschlussForAccounting.Id);
                    if (jap != null)
                    {
                        Jahresabschluss previousJap = jap.PreviousJahresabschluss;
                        // Without a previous year the method returns at once, with no save and no
                        // message.
                        if (previousJap == null)
                            return;
                        // Selects last year's assignments of the chosen kind through the account's
                        // JahresabschlussId.
                        IQueryable<AccountToWpDocumentAssignment> queryData =
                            repository.UnitOfWork.AccountToWpDocumentAssignments.Where(
                                ada => ada.Account.JahresabschlussId == previousJap.Id);
                        if (_isDavon)
                        {
                            queryData = queryData.Where(id => id.WpDocument.Mapping == 7);
                        }
                        else
                        {
                            queryData = queryData.Where(id => id.WpDocument.Mapping <= 3);
                        }

                        // Maps each account number to its document's default id. Documents that
                        // are user-defined or lack a default id are skipped, because matching
                        // below goes by default id. Dictionary.Add throws if one account number
                        // appears twice.
                        foreach (AccountToWpDocumentAssignment item in queryData)
                        {
                            var result = item.WpDocument.WpDefaultDocumentId;
                            if (result.HasValue &&
                                result.Value != WpDefaultDocumentGuid.UserDefined)
                            {
                                assignmentDictionary.Add(item.Account.Number, result.Value);
                            }
                        }

                        // item is named atw to differ between foreach block "item"
                        IQueryable<AccountToWpDocumentAssignment> queryResolvedData =
                            queryData.Where(atw => atw.WpDocument.Mapping == 3);
                        // For mapping-3 assignments, records last year's account value under its
                        // account number.
                        foreach (AccountToWpDocumentAssignment item in queryResolvedData)
                        {
                            dictionaryValues.Add(item.Account.Number, item.Account.Value);
                        }

                        // When last year has no matching assignments, the flag is cleared and
                        // nothing is saved.
                        if (assignmentDictionary.Count > 0)
                        {
                            foreach (Account account in repository.Accounts)
                            {
                                // A number missing from dictionaryValues yields the default pair,
                                // so PreviousValue becomes 0. Mapping-7 transfers leave
                                // PreviousValue untouched. A number missing from
                                // assignmentDictionary likewise yields Guid.Empty below and
                                // creates no assignment.
                                double value = dictionaryValues.FirstOrDefault(acc => acc.Key == account.Number).Value;
                                if (!_isDavon)
                                    account.PreviousValue = value;
                                Guid defaultDocumentId =
                                    assignmentDictionary.FirstOrDefault(acc => acc.Key == account.Number).Value;
                                if (defaultDocumentId != Guid.Empty)
                                {
                                    // The assignment goes to this year's document with the same
                                    // default id; if there is none, the account stays unassigned.
                                    // Example: account 4400, tied last year to a document with
                                    // default id G, is assigned to this year's document with
                                    // default id G.
                                    WpDocument docForAssignment =
                                        repository.UnitOfWork.WpDocuments.FirstOrDefault(
                                            doc =>
                                                doc.JahresabschlussId == jap.Id &&
                                                doc.WpDefaultDocumentId == defaultDocumentId);
                                    if (docForAssignment != null)
                                    {
                                        var ata = new AccountToWpDocumentAssignment();
                                        ata.AccountId = account.Id;
                                        ata.WpDocumentId = docForAssignment.Id;
                                        repository.AccountToWpDocumentAssignments.Add(ata);

                                    }
                                }
                            }
                        }
                        else
                            transferAcounts = false;
                    }
                }
            }
            // After saving and refreshing, a 2.5 second pause comes before the success message.
            if (transferAcounts)
            {
                repository.SaveAll();
                RefreshAll();
                System.Threading.Thread.Sleep(2500);
                SynMessageBox.Show("Die Kontenzuordnungen wurden erfolgreich aus dem Vorjahr übertragen",
                    "Kontenzuordnungen transferiert", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
            }
        }

        /// <summary>
        /// Clears the list that is active for the current tree, drops both caches, reloads the
        /// repository and notifies the view, whose next read rebuilds the list. Reading ListItems
        /// in order to clear it may first build that list if it was not cached.
        /// </summary>
        private void RefreshAll()
        {
            ListItems.Clear();
            listItems = null;
            repository.LoadAll();
            allListItems = null;
            OnPropertyChanged("ListItems");
        }

        /// <summary>
        /// Persists all repository changes, then constructs a report view model for the accounting
        /// year.
        /// </summary>
        private void Save()
        {
            repository.SaveAll();
            ReportGenerator.ReportViewModels.BilanzViewModel test = new ReportGenerator.ReportViewModels.BilanzViewModel(WpSingleton.Instance.JahresabschlussForAccounting);
        }

        /// <summary>
        /// Adds the item only if it is not already a child. It is then removed from whichever list
        /// is active for the current tree.
        /// </summary>
        private void AddToTree(ItemViewModel item, TargetViewModel target)
        {
            if (!target.Children.Contains(item))
            {
                target.AddChild(item);
                
                ListItems.Remove(item);
            }
        }

        /// <summary>
        /// Reverse of AddToTree: drops this item's assignments to this target, puts the item back
        /// into the list sorted by number, detaches it and updates the target's total. Nothing
        /// happens if the item is not a child of the target.
        /// </summary>
        private void RemFromTree(ItemViewModel item, TargetViewModel target)
        {
            if (target.Children.Contains(item))
            {
                // Matches are copied to a list before removal, so the lazy Where query is not
                // still enumerating the collection while it changes.
                var assignments = new List<AccountToWpDocumentAssignment>();
                IEnumerable<AccountToWpDocumentAssignment> results =
                    repository.AccountToWpDocumentAssignments.Where(
                        t => t.AccountId == item.ID && t.WpDocumentId == target.ID);
                foreach (AccountToWpDocumentAssignment result in results)
                {
                    assignments.Add(result);
                }

                foreach (var assignment in assignments)
                {
                    repository.AccountToWpDocumentAssignments.Remove(assignment);
                }
                // Sorted insertion keeps the number order the list was built in. Example: a list
                // holding 100 and 300 plus an item 200 becomes 100, 200, 300.
                ObservableCollectionExtension.AddKeepingSorted(ListItems, item, (ItemViewModel item1, ItemViewModel item2) => item1.Number.CompareTo(item2.Number));

                target.Children.Remove(item);
                item.Parent = null;
                target.OnTotalChanged();
            }
        }

        /// <summary>
        /// Lazily yields the selected descendants of currentItem, never currentItem itself. It
        /// returns the selected direct children first, then recursively the selected nodes under
        /// each child, so a selected node and its selected descendants are both returned. Children
        /// are loaded as the walk reaches them.
        /// </summary>
        private IEnumerable<TreeViewItemViewModel> GetSelectedItemsFromTree(TreeViewItemViewModel currentItem)
        {
            if (currentItem != null)
            {
                currentItem.ForceLoadChildren();
                IEnumerable<TreeViewItemViewModel> childrenItem = from item in currentItem.Children
                              where item.IsSelected
                              select item;
                foreach (var child in childrenItem)
                {
                    yield return child;
                }

                foreach (var child in currentItem.Children)
                {
                    foreach (var grandchild in GetSelectedItemsFromTree(child))
                    {
                        yield return grandchild;
                    }
                }
            }
        }

        /// <summary>
        /// Deferred query over the active list. It reflects selection and membership at the moment
        /// it is enumerated.
        /// </summary>
        public IEnumerable<ItemViewModel> GetSelectedItemsFromList()
        {
            return from item in ListItems
                   where item.IsSelected
                   select item;
        }

        /// <summary>
        /// Yields an item itself, or for a target every item in its subtree, depth-first. Other
        /// node types yield nothing.
        /// </summary>
        private IEnumerable<ItemViewModel> GetAllImportItemsFromTree(TreeViewItemViewModel currentItem)
        {
            if (currentItem is ItemViewModel)
            {
                yield return currentItem as ItemViewModel;
            }
            else if (currentItem is TargetViewModel)
            {
                var currentTarget = currentItem as TargetViewModel;
                currentTarget.ForceLoadChildren();
                foreach (var child in currentTarget.Children)
                {
                    foreach (var grandchild in GetAllImportItemsFromTree(child))
                    {
                        yield return grandchild;
                    }
                }
            }
        }

        public void Dispose()
        {
            repository.Dispose();
        }

        public bool IsDirty
        {
            get { return repository.IsDirty(); }
        }

        #endregion

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// InitEvents subscribes here too, so raising certain names also re-queries commands or
        /// changes the tree selection.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Built on first use with the repository and this instance as the selection manager.
        /// </summary>
        public DragDropTreeViewManager DragDropTree
        {
            get
            {
                if (dragDropTree == null)
                {
                    dragDropTree = new DragDropTreeViewManager(repository, this);
                }
                return dragDropTree;
            }
        }

        /// <summary>
        /// Built on first use with the repository only.
        /// </summary>
        public DragDropListViewManager DragDropList
        {
            get
            {
                if (dragDropList == null)
                {
                    dragDropList = new DragDropListViewManager(repository);
                }
                return dragDropList;
            }
        }

    }
}
