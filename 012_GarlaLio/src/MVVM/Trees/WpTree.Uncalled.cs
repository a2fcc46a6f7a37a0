using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees
{
    public partial class WpTree
    {
        public bool IsPreHeader(WpDocument document)
        {
            bool result = false;
            if (document != null)
            {
                // A document counts as a pre-header when the repository documents give it a
                // non-empty pre-header key.
                string keyPreHeader = document.GetKeyPreHeader(document.Key, _repository.GetDocuments());
                result = String.IsNullOrEmpty(keyPreHeader) == false;
            }

            return result;
        }
        public void LoadAccountsList()
        {
            // Child updates stay off while the children are rebuilt. RefreshDocPositions switches
            // them back on.
            IsUpdateChildrenDisabled = true;

            Children.Clear();

            List<AccountToWpDocumentAssignment> zugeordnetDebitoren =
                _repository.GetWpDocAssignments(WpTreeDocumentType.Debitor);
            List<AccountToWpDocumentAssignment> zugeordnetKreditoren =
                _repository.GetWpDocAssignments(WpTreeDocumentType.Kreditor);
            List<AccountToWpDocumentAssignment> zugeordnetGewinn =
                _repository.GetWpDocAssignments(WpTreeDocumentType.Gewinn);
            List<AccountToWpDocumentAssignment> zugeordnetEkLast =
                _repository.GetWpDocAssignments(WpTreeDocumentType.EKLasten);
            List<AccountToWpDocumentAssignment> zugeordnetEkLastAufwand =
                _repository.GetWpDocAssignments(WpTreeDocumentType.EKLastenAufwand);
            List<AccountToWpDocumentAssignment> zugeordnetMyobAufwand =
                _repository.GetWpDocAssignments(WpTreeDocumentType.MyobAufwand);
            List<Account> zuordenbar = null;
            if (TreeType == WpTreeType.SimpleAccountsListTree)
            {
                zugeordnetEkLast.AddRange(zugeordnetEkLastAufwand);
                zugeordnetEkLast.AddRange(zugeordnetMyobAufwand);
                // The simple list offers every account not assigned outside the equity-burden,
                // equity-burden expense and Myob expense types. Except compares the assignment
                // objects themselves.
                List<AccountToWpDocumentAssignment> zug = _repository.GetWpDocAssignments()
                    .Except(zugeordnetEkLast)
                    .ToList();
                zuordenbar = _repository.GetAccounts()
                    .Where(x => zug.Any(z => z.AccountId == x.ID) == false)
                    .ToList();
            } else if (TreeType == WpTreeType.AccountsListTree)
            {
                zuordenbar = _repository.GetAccounts().ToList();
            } else if (TreeType == WpTreeType.AccountsListBoundTree)
            {
                zugeordnetEkLast.AddRange(zugeordnetDebitoren);
                zugeordnetEkLast.AddRange(zugeordnetKreditoren);
                zugeordnetEkLast.AddRange(zugeordnetGewinn);
                // The bound list offers every account not assigned outside the equity-burden,
                // debitor, creditor and profit types.
                List<AccountToWpDocumentAssignment> zug = _repository.GetWpDocAssignments()
                    .Except(zugeordnetEkLast)
                    .ToList();
                zuordenbar = _repository.GetAccounts()
                    .Where(x => zug.Any(z => z.AccountId == x.ID) == false)
                    .ToList();
            } else
            {
                throw new ApplicationException("TreeType " + TreeType.ToString());
            }

            foreach (Account account in zuordenbar)
            {
                var accountTreeItem = new WpDocAssignmentTreeItem(this, null, account, null);
                Children.Add(accountTreeItem);
            }

            RefreshDocPositions();
        }

        public void LoadAccountingTree(int mapping)
        {
            IsUpdateChildrenDisabled = true;

            Children.Clear();

            _treeMapping = mapping;

            var allDocumentsList = _repository.GetDocuments();

            var rootDoc = allDocumentsList.FirstOrDefault(d =>
                d.DefaultDocumentId == WpDefaultDocumentGuid.MenuV);
            // rootDoc is dereferenced inside the filter, so the repository must contain the MenuV
            // document. Otherwise enumeration throws.
            var unsortedTreeItems = allDocumentsList.Where(d => d.ParentId == rootDoc.ID && d.Mapping == mapping);
            var allTreeItems = unsortedTreeItems.OrderBy(d => d.Position).ToList();

            allTreeItems = addVersionIfNotExists(allTreeItems, rootDoc);

            // Balancing and fixed-assets mappings also show the special balance items document at
            // the end, if it exists.
            if (mapping == (int) VirtualMappingType.Balancing || mapping == (int) VirtualMappingType.FixedAssets)
            {
                var extraDoc = allDocumentsList.FirstOrDefault(d =>
                    d.DefaultDocumentId == WpDefaultDocumentGuid.SonderpostenBilanz);
                if (extraDoc != null)
                {
                    allTreeItems.Add(extraDoc);
                }
            }

            foreach (var item in allTreeItems)
            {
                AddItem(null, item, mapping);
            }

            RefreshDocPositions();
            // Positions are refreshed first, then the virtual mapping is built, and only after
            // that are duplicate names frozen, so the check sees the final tree.
            UpdateVirtualMapping();
            CheckTreeItems(Children);
        }

        /// <summary>
        /// This walks the tree depth first. The first user-defined non-category document wins, and
        /// any later one with the same type, flags, version and name (case-insensitive) is frozen.
        /// containedNames is shared across the recursion, so duplicates are found across branches.
        /// </summary>
        public void CheckTreeItems(IList<ITreeItem> treeItems, IList<WpDocument> containedNames = null)
        {
            containedNames = containedNames ?? new List<WpDocument>();

            var treeItemsList = treeItems;
            if (treeItemsList != null)
            {
                var checkWpTreeItems = treeItemsList.OfType<WpDocTreeItem>().Where(d =>
                    d.SourceDocument != null &&
                    d.SourceDocument.NodeType != (int) WpTreeDocumentType.Category &&
                    d.SourceDocument.DefaultDocumentId == WpDefaultDocumentGuid.UserDefined);
                foreach (var item in checkWpTreeItems)
                {
                    var source = item.SourceDocument;
                    if (containedNames.Any(d => d.NodeType == source.NodeType &&
                                                d.IsConsolidation == source.IsConsolidation &&
                                                d.IsInternal == source.IsInternal &&
                                                d.Version == source.Version &&
                                                string.Equals(d.Name, source.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        item.SetIsFreezed(true);
                    }
                    else
                    {
                        containedNames.Add(item.SourceDocument);
                        item.SetIsFreezed(false);
                    }

                    CheckTreeItems(item.Children, containedNames);
                }
            }
        }

        public void UpdateVirtualMapping()
        {
            if (TreeType == WpTreeType.A_BalancingTree)
            {
                var items = FindAllTreeItems<WpDocTreeItem>()
                    .FirstOrDefault(d => d.SourceDocument != null &&
                                         d.SourceDocument.DefaultDocumentId == WpDefaultDocumentGuid.MenuV);
                if (items != null)
                {
                    CreateVirtualMapping(items.Children, VirtualMappingType.EK_Lasten);

                    return;
                }
            }
            else if (TreeType == WpTreeType.A_FixedAssets)
            {
                CreateVirtualMapping(Children, VirtualMappingType.FixedAssets);
            }
        }

        #region AddItem

        /// <summary>
        /// Hinzufügen eines neuen entweder im ersten treeView oder als Kind von einer BaumTreeItem
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="defaultName"></param>
        public WpDocTreeItem AddItem(WpDocTreeItem parent, string defaultName, int insertIndex)
        {
             return AddItem(parent, defaultName, insertIndex, WpDocTreeItem.WpDocTreeItemType.Normal);
        }

        /// <summary>
        /// Hinzufügen eines neuen entweder im ersten treeView oder als Kind von einer BaumTreeItem
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="defaultName"></param>
        public WpDocTreeItem AddItem(WpDocTreeItem parent, string defaultName, int insertIndex, WpDocTreeItem.WpDocTreeItemType type)
        {
            WpDocTreeItem result = null;
            if (parent != null)
            {
                WpDocument newSourceDocument = _repository.GetNewWpNode(parent.SourceDocument);
                newSourceDocument.SetDefaultName(defaultName);

                if (type == WpDocTreeItem.WpDocTreeItemType.NewIntergroup)
                {
                    newSourceDocument.SetIsConsolidation(true);
                }
                else if (type == WpDocTreeItem.WpDocTreeItemType.NewInternal)
                {
                    newSourceDocument.SetIsInternal(true);
                }
                else if (type == WpDocTreeItem.WpDocTreeItemType.NewTransfer)
                {
                    newSourceDocument.SetIsValueTransfer(true);
                }
                else if (type == WpDocTreeItem.WpDocTreeItemType.NewQuestionare)
                {
                    newSourceDocument.SetDocType((int) PageTemplatesListEnum.DataEntryPageTemplate);
                }
                else
                {
                    // With a tree mapping, only the doc type is set. The parent node and position
                    // are set only in unmapped trees.
                    int? mapping = TreeMapping;
                    if (mapping.HasValue)
                    {
                        newSourceDocument.SetDocType(TreeMapping.Value);
                    }
                    else
                    {
                        newSourceDocument.SetParentNode(parent, insertIndex, false);
                    }
                }

                // Virtual trees create a virtual item under parent as CategoryViewModel. That cast
                // is null when the parent is not a category.
                if (IsVirtualMapping)
                {
                    newSourceDocument.SetIsVirtual(true);
                    result = WpDocTreeItem.CreateVirtual(this, parent as CategoryViewModel, newSourceDocument);
                    result.SetIsNew(true);

                    AddTreeItem<ITreeItem>(parent.Children, result, insertIndex);
                }
                else if (type == WpDocTreeItem.WpDocTreeItemType.NewExternal)
                {
                    // External documents are not created here. The add is only marked pending and
                    // null is returned.
                    PendingItemType = 0;
                    IsAddPending = true;
                }
                else
                {
                    if (type == WpDocTreeItem.WpDocTreeItemType.NewQuestionare)
                    {
                        result = new WpDocValTreeItem(this, parent, newSourceDocument);
                    }
                    else
                    {
                        result = new WpDocTreeItem(this, parent, newSourceDocument);
                    }

                    result.SetIsNew(true);

                    AddTreeItem<ITreeItem>(parent.Children, result, insertIndex);

                    result.SetIsSelected(true);
                }
            }

            return result;
        }

        public WpDocTreeItem AddItem(WpDocTreeItem parent, string defaultName)
        {
            return AddItem(parent, defaultName, -1, WpDocTreeItem.WpDocTreeItemType.Normal);
        }

        /// <summary>
        /// Hinzufügen einer Vorüberschrift oder Kategorie
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="defaultName"></param>
        /// <param name="subItemDefaultName"></param>
        /// <param name="insertIndex"></param>
        public WpDocTreeItem AddCategoryOrPreheader(WpDocTreeItem parent, string defaultName, string subItemDefaultName, int insertIndex)
        {
            // A null sub-item name means a category. Any other value creates a pre-header with one
            // child document of that name.
            var isCategory = subItemDefaultName == null;
            WpDocTreeItem result = null;
            WpDocument document = null;

            if (parent == null)
            {
                document = _repository.GetDocuments()
                    .FirstOrDefault(q => q.DefaultDocumentId == WpDefaultDocumentGuid.MenuV);
            }
            else
            {
                document = parent.SourceDocument;
            }

            if (document != null)
            {
                WpDocument newSourceDocumentParent = _repository.GetNewWpNode(document);

                newSourceDocumentParent.SetDefaultName(defaultName);

                int? mapping = TreeMapping;
                if (mapping.HasValue)
                {
                    newSourceDocumentParent.SetDocType(TreeMapping.Value);
                }
                else
                {
                    newSourceDocumentParent.SetParentNode(parent, insertIndex, false);
                }

                if (IsVirtualMapping)
                {
                    result = WpDocTreeItem.CreateVirtualCategory(this, parent as CategoryViewModel, newSourceDocumentParent);
                }
                else
                {
                    result = new WpDocTreeItem(this, parent, newSourceDocumentParent);
                }

                result.SetIsNew(true);

                if (isCategory)
                {
                    if (IsVirtualMapping)
                    {
                        // A virtual category gets one virtual child that shares the category's own
                        // document.
                        result.Children.Add(WpDocTreeItem.CreateVirtual(this, parent as CategoryViewModel, newSourceDocumentParent));
                    }
                }
                else
                {
                    AddItem(result, subItemDefaultName, insertIndex);
                }

                if (parent == null)
                {
                    AddTreeItem<ITreeItem>(Children, result, insertIndex);
                }
                else
                {
                    AddTreeItem<ITreeItem>(parent.Children, result, insertIndex);
                }

                result.SetIsSelected(true);
            }

            return result;
        }
        #endregion AddItem


        #region Delete

        public WpDocTreeItem Delete(WpTree accountsList, WpDocTreeItem item)
        {
            return Delete(accountsList, item, false);
        }


        public WpDocTreeItem Delete(WpDocTreeItem item, bool silent)
        {
            return Delete(null, item, silent);
        }

        public WpDocTreeItem Delete(WpTree accountsList, WpDocTreeItem item, bool silent)
        {
            WpDocTreeItem result = null;

            bool isDelete = false;
            bool isPrev = false;

            if (item != null)
            {
                if (item.IsDeletable)
                {
                    if (silent)
                    {
                        isDelete = true;
                    }
                    else
                    {
                        if (item.Parent != null)
                        {
                            // Parent.SourceDocument is dereferenced without a check, so a parent
                            // reached here must have a source document.
                            if (item.Parent.IsDeletable && item.Parent.Children.Count == 1)
                            {
                                isPrev = true;
                            }
                            else if (item.Parent.SourceDocument.IsPreHeaderOf(item.SourceDocument))
                            {
                                isPrev = true;
                            }
                        }

                        isDelete = CheckDocumentBeforeDelete(item, isPrev);
                    }
                }
            }

            // IsValueTransferPageRuleEdit() lets the delete go ahead even when the item was not
            // deletable or the listener cancelled. In that case isPrev is false and item may be
            // null.
            if (isDelete || IsValueTransferPageRuleEdit())
            {
                // When the item is the only child of a deletable parent, or the parent is its
                // pre-header, the parent is removed in its place so no empty shell is left behind.
                if (isPrev)
                {
                    item = item.Parent;
                }

                // Account assignments anywhere below the item are handed back to the accounts list
                // before the documents are removed. This way they are not deleted along with the
                // documents.
                if (accountsList != null)
                {
                    bool moved = accountsList.Move(FindAllTreeItemsBFS<WpDocAssignmentTreeItem>(item).ToList(), null);
                }

                var children = item.Children.OfType<WpDocTreeItem>().ToList();
                foreach (var documentItem in children)
                {
                    // Child documents are removed recursively in silent mode, so the user is asked
                    // only once, for the top item.
                    WpDocTreeItem child = Delete(accountsList, documentItem, true);
                }

                var childrenVal = item.Children.OfType<WpDocValTreeItem>().ToList();
                foreach(var docValItem in childrenVal)
                {
                    Delete(docValItem);
                }

                // aktuelles Element löschen
                if (RemoveTreeItem<ITreeItem>(item))
                {
                    item.SetParentTreeItem(null);
                    item.SetTree(null);
                    result = item;

                    _repository.DeleteWpDoc(result.SourceDocument);
                }
            }

            return result;
        }


        /// <summary>
        /// With no BeforeDeleteDocument subscriber this returns false, so a non-silent delete never
        /// happens unless something handles the event.
        /// </summary>
        private bool CheckDocumentBeforeDelete(WpDocTreeItem item, bool isPrev)
        {
            var result = false;
            if (BeforeDeleteDocument != null)
            {
                var args = new BeforeDocumentDeleteEventArgs(item, isPrev);
                BeforeDeleteDocument(this, args);

                result = !args.Canceled;
            }

            return result;
        }

        public bool Delete(IEnumerable<WpDocAssignmentTreeItem> accounts, bool silentDelete)
        {
            bool result = false;

            // mit skipDialog wird gleich gelöscht
            if (silentDelete)
            {
                result = true;
            }
            else
            {
                // Assignments that are fixed and have a fixed position block the whole deletion.
                // The user gets a warning and nothing is removed.
                if (accounts != null && accounts.Any(d => d.SourceAssignment.IsFixed && d.SourceAssignment.FixedPosition.HasValue))
                {
                    result = false;

                    SynMessageBox.Show(Resources.Text.TreeFehlermeldung, Resources.Text.Warning, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                }
                else
                {
                    var results = SynMessageBox.Show(Resources.Text.DialogFrageBestätigeLoeschen, Resources.Text.Warning, SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                    result = results == SynMessageBoxResult.Yes;
                }
            }

            if (result)
            {
                // accounts is enumerated without a null check here, so a null list only gets
                // through when the prompt is skipped or confirmed.
                foreach(var assignment in accounts)
                {
                    bool removeItem = RemoveTreeItem(assignment);
                    _repository.RemoveAssException(assignment.SourceAssignment);
                }
            }

            return result;
        }

        public bool Delete(IEnumerable<WpDocAssignmentTreeItem> accounts) => Delete(accounts, false);

        public bool Delete(WpDocValTreeItem docValItem)
        {
            RemoveTreeItem(docValItem);
            _repository.DeleteWpDocValue(docValItem.SourceValue);

            return true;
        }
        #endregion Delete


        #region Move
        // EREIGNIS Move
        public event EventHandler<WpTree, BeforeAccountsMoveEventArgs> BeforeMovingAccounts;

        private void OnBeforeMovingAccounts(BeforeAccountsMoveEventArgs e)
        {
            if (BeforeMovingAccounts != null)
            {
                BeforeMovingAccounts(this, e);
            }
        }

        private static void AddTreeItem<T>(Collection<T> collection, T item, int insertIndex)
        {
            // Any negative or past-the-end index appends, so -1 works as "append" for every
            // caller. An index equal to Count also takes the Add path.
            if ((insertIndex < 0) || (insertIndex >= collection.Count))
            {
                collection.Add(item);
            }
            else
            {
                collection.Insert(insertIndex, item);
            }
        }

        private static int GetListIndex(WpDocTreeItem parent)
        {
            int listIndex = 0;
            if (parent != null)
            {
                listIndex = parent.Children.Count;
            }

            return listIndex;
        }

        /// <summary>
        /// Move a generic element in collection with boundary check
        /// </summary>
        /// <param name="source"></param>
        /// <param name="targetCollection"></param>
        /// <param name="targetIndex"></param>
        public int GenericMoveInsert<TP,TC >(TP source, ObservableCollection<TC> targetCollection, int targetIndex) where TP : TC
        {
            // The source is looked up in the target collection itself. A hit means a reorder
            // inside the same list, and a miss means an insert coming from another list.
            int sourceCollectionIndex = targetCollection.IndexOf(source);

            if (sourceCollectionIndex >= 0)
            {
                // Removing the item first shifts every later slot down by one. Example: an item at
                // 1 dropped before slot 4 must move to 3 to land between the items that were at 3
                // and 4.
                if (targetIndex > sourceCollectionIndex)
                {
                    targetIndex -= 1;
                }

                if (targetIndex != sourceCollectionIndex)
                {
                    targetCollection.Move(sourceCollectionIndex, targetIndex);

                    if (TreeType == WpTreeType.AccountsListBoundTree)
                    {
                        // Only the bound accounts list keeps its assignment positions in step with
                        // the on-screen order.
                        WpDocAssignmentTreeItem.UpdatePositions(targetCollection.OfType<WpDocAssignmentTreeItem>());
                    }
                }
            }
            else if (targetIndex >= 0)
            {
                // Collection.Insert throws when targetIndex is greater than Count. Callers must
                // pass a value in 0..Count, or a negative one to append.
                targetCollection.Insert(targetIndex, source);
            }
            else
            {
                targetCollection.Add(source);
            }

            return targetCollection.IndexOf(source);
        }

        /// <summary>
        /// Überprüfung, ob der Parent Element oder eine Konto zugeornet werden können
        /// </summary>
        /// <param name="source"></param>
        /// <param name="parentOrAccount"></param>
        /// <returns></returns>
        public bool CanMove(IEnumerable<WpDocAssignmentTreeItem> source, ITreeItem parentOrAccount)
        {
            bool result = false;

            if (parentOrAccount as WpDocAssignmentTreeItem != null)
            {
                WpDocAssignmentTreeItem accountItem = parentOrAccount as WpDocAssignmentTreeItem;
                var documentItem = accountItem.Parent as WpDocTreeItem;

                if (documentItem != null)
                {
                    int index = documentItem.Children.IndexOf(accountItem);
                    result = CanMove(source, documentItem, index);
                }
            }
            else
            {
                result = CanMove(source, parentOrAccount as WpDocTreeItem);
            }

            return result;
        }

        /// <summary>
        /// Überprüfung, ob der Parent mit einer Konto zugeornet werden können
        /// </summary>
        /// <param name="source"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public bool CanMove(IEnumerable<WpDocAssignmentTreeItem> source, WpDocTreeItem parent)
        {
            return CanMove(source, parent, GetListIndex(parent));
        }

        /// <summary>
        /// Überprüfung, ob der Parent mit einer Konto zugeornet werden können mit Index
        /// </summary>
        /// <param name="source"></param>
        /// <param name="parent"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool CanMove(IEnumerable<WpDocAssignmentTreeItem> source, WpDocTreeItem parent, int index)
        {
            bool result = false;

            if (source != null)
            {
                if (source.Any())
                {
                    if (source.Any(x => x == null) == false)
                    {
                        if (parent == null)
                        {
                            if (TreeType == WpTreeType.SimpleAccountsListTree ||
                                TreeType == WpTreeType.AccountsListTree ||
                                TreeType == WpTreeType.AccountsListBoundTree ||
                                TreeType == WpTreeType.AccountSelectionTree)
                            {
                                // Dropping onto the root of a list tree is refused when any item
                                // already belongs to a tree of the same type.
                                result = (source.Any(IsItemOfThisTree) == false);
                            }
                        }
                        else if (TreeType == WpTreeType.AccountsListBoundTree)
                        {
                            // A document in the bound list can only take accounts if it has no
                            // child documents. The accounts must come from one of the plain
                            // account lists.
                            result = (parent.Children.OfType<WpDocTreeItem>().Any() == false);

                            if (result)
                            {
                                result = source.All(x => x.Tree != null &&
                                                         (x.Tree.TreeType == WpTreeType.AccountsListTree ||
                                                          x.Tree.TreeType == WpTreeType.SimpleAccountsListTree));
                            }
                        }
                        else
                        {
                            if (TreeType == WpTreeType.A_Aufwand ||
                                TreeType == WpTreeType.A_Ertrag ||
                                TreeType == WpTreeType.A_BalancingTree)
                            {
                                if (parent.SourceDocument != null)
                                {
                                    if (parent.SourceDocument.IsLocked)
                                    {
                                        // Locked documents in expense, income and balancing trees
                                        // never accept accounts.
                                        return false;
                                    }
                                }
                            }

                            bool allowed;
                            // Accounts may only go onto a position that is not a sum document.
                            // That position must not already hold a child document that is neither
                            // consolidation nor internal.
                            if (parent != null && parent.IsPosition && !parent.SourceDocument.IsSumDocument)
                            {
                                allowed = parent.Children.OfType<WpDocTreeItem>().Any(d =>
                                    d.SourceDocument != null &&
                                    !d.SourceDocument.IsConsolidation &&
                                    d.SourceDocument.IsInternal == false) == false;
                            }
                            else
                            {
                                allowed = false;
                            }

                            result = allowed;
                            if (result)
                            {
                                result = source.All(x => x.Tree != null &&
                                                         x.Tree.TreeType != WpTreeType.AccountsListBoundTree &&
                                                         x.Tree.TreeType != WpTreeType.A_FixedAssets);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Ermittelt das Ziel, an dem der Move von einen bestimmten Parent und Index gemacht werden kann
        /// </summary>
        /// <param name="source"></param>
        /// <param name="targetParent"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public KeyValuePair<WpDocTreeItem, int>? GetMoveTarget(WpDocTreeItem source, WpDocTreeItem targetParent, int index)
        {
            bool allowedParent = CanMove(source, targetParent, index);

            // If the drop falls just past the last child of a parent that is refused, the next
            // level up is tried, but only when it is a category or pre-header. The target then
            // becomes the slot right after that parent.
            if (!allowedParent && targetParent != null)
            {
                WpDocTreeItem parent = targetParent.Parent;
                if (parent != null)
                {
                    if (index == targetParent.Children.Count)
                    {
                        if (parent.IsCategory || parent.IsPreHeader)
                        {
                            index = parent.Children.IndexOf(targetParent) + 1;
                            targetParent = parent;
                            allowedParent = CanMove(source, targetParent, index);
                        }
                    }
                }
            }

            if (allowedParent)
            {
                return new KeyValuePair<WpDocTreeItem, int>(targetParent, index);
            }

            return null;
        }

        /// <summary>
        /// Überprüfung, ob der Parent Element oder eine Konto zugeornet werden können
        /// </summary>
        /// <param name="source"></param>
        /// <param name="parentOrAccount"></param>
        /// <returns></returns>
        public bool Move(IEnumerable<WpDocAssignmentTreeItem> source, ITreeItem parentOrAccount)
        {
            bool result = false;

            if (parentOrAccount as WpDocAssignmentTreeItem != null)
            {
                WpDocAssignmentTreeItem accountItem = parentOrAccount as WpDocAssignmentTreeItem;
                WpDocTreeItem parent = accountItem.Parent;
                if (parent != null)
                {
                    int index = parent.Children.IndexOf(accountItem);
                    result = Move(source, parent, index);
                }
            }
            else
            {
                result = Move(source, parentOrAccount as WpDocTreeItem);
            }

            return result;
        }

        public bool Move(IEnumerable<WpDocAssignmentTreeItem> source, WpDocTreeItem parent)
        {
            return Move(source, parent, GetListIndex(parent));
        }

        /// <summary>
        /// Überprüfung, ob der Move von einen bestimmten Parent und Index gemacht werden kann
        /// </summary>
        /// <param name="source"></param>
        /// <param name="parent"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool Move(IEnumerable<WpDocAssignmentTreeItem> source, WpDocTreeItem parent, int index)
        {
            bool result = CanMove(source, parent, index);

            if (result)
            {
                if (source != null)
                {
                    if (source.Any())
                    {
                        if (source.Any(x => x == null) == false)
                        {
                            // Listeners can still veto a move that CanMove allowed, by setting
                            // Canceled.
                            BeforeAccountsMoveEventArgs e =
                                new BeforeAccountsMoveEventArgs(source, parent, index);
                            OnBeforeMovingAccounts(e);

                            result = !e.Canceled;

                            if (result)
                            {
                                if (parent != null)
                                {
                                    // The first moved item's old parent decides this. If every one
                                    // of that parent's children is being moved away, the
                                    // repository marks that document's accounts list type.
                                    WpDocTreeItem parentDocTreeItem = source.ElementAt(0).Parent;

                                    if (parentDocTreeItem != null && parentDocTreeItem.Children != null)
                                    {
                                        if (parentDocTreeItem.Children.Count == source.Count())
                                        {
                                            if (parentDocTreeItem.SourceDocument != null)
                                            {
                                                _repository.SetAccountsListType(parentDocTreeItem.SourceDocument, true);
                                            }
                                        }
                                    }

                                    foreach (WpDocAssignmentTreeItem item in source)
                                    {
                                        _repository.WriteToLog(item.Account);
                                        // Report balance trees keep no saldo type. Every other
                                        // tree derives it from the assignment and the target
                                        // document.
                                        if (TreeType == WpTreeType.ReportBalanceTree)
                                        {
                                            item.SetSaldoType(null);
                                        }
                                        else
                                        {
                                            item.SetSaldoType(_repository.GetNodeCategory(item.SourceAssignment, parent.SourceDocument));
                                        }

                                        // GenericMoveInsert returns the index where the item ended
                                        // up. Adding 1 keeps the following items of the selection
                                        // in their order right after it. Example: with index 3,
                                        // the first item lands at 3 and the next is inserted at 4.
                                        index = this.GenericMoveInsert<ITreeItem,ITreeItem>(item, parent.Children, index) + 1;
                                    }
                                }
                                else if (TreeType == WpTreeType.SimpleAccountsListTree ||
                                         TreeType == WpTreeType.AccountsListBoundTree ||
                                         TreeType == WpTreeType.AccountSelectionTree)
                                {
                                    // Accounts that come back to a list are appended in account
                                    // number order, unchecked and selected.
                                    foreach (WpDocAssignmentTreeItem item in source.OrderBy(q => q.AccountNumber))
                                    {
                                        item.SetIsChecked(false);
                                        item.SetIsSelected(true);
                                        _repository.WriteToLog(item.Account);
                                        item.SetSaldoType(null);
                                        item.SetParentTreeItem(null);

                                        // Children is cast to WpDocAssignmentTreeItem, so this
                                        // branch requires a tree whose top level holds only
                                        // assignment items. The check prevents the same assignment
                                        // from appearing twice.
                                        if (!Children.Cast<WpDocAssignmentTreeItem>().Any(d => d.SourceAssignment == item.SourceAssignment))
                                        {
                                            Children.Add(item);
                                        }
                                    }
                                }
                                else if (TreeType == WpTreeType.AccountsListTree)
                                {
                                    foreach (WpDocAssignmentTreeItem item in source)
                                    {
                                        _repository.WriteToLog(item.Account);
                                        item.SetSaldoType(null);
                                        item.SetParentTreeItem(null);
                                        // Dropping onto the root of an AccountsListTree puts the
                                        // account under the first top-level item, so that tree
                                        // must have at least one child.
                                        Children.FirstOrDefault().Children.Add(item);
                                    }
                                }
                            }
                        } 
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Überprüfung, ob der Move von einen Dokument gemacht werden kann
        /// </summary>
        /// <param name="source"></param>
        /// <param name="targetParent"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool Move(WpDocTreeItem source, WpDocTreeItem targetParent, int index)
        {
            bool result = CanMove(source, targetParent, index);
            Guid? guidNull = null;

            if (result)
            {
                ObservableCollection<ITreeItem> parentChildren = null;

                if (targetParent == null)
                {
                    parentChildren = Children;
                }
                else
                {
                    parentChildren = targetParent.Children;
                }

                // The document's parent node and position are set before the tree item moves. In
                // balancing and fixed-assets trees the parent id is then re-pointed explicitly.
                source.SourceDocument.SetParentNode(targetParent, index, true);
                // && binds tighter than ||, so the balancing tree takes this branch whatever
                // parentChildren is. The fixed-assets tree needs a non-null parentChildren.
                if (TreeType == WpTreeType.A_BalancingTree || TreeType == WpTreeType.A_FixedAssets && parentChildren != null)
                {
                    if (targetParent != source.Parent)
                    {
                        source.SetParentTreeItem(targetParent);

                        if (source.SourceDocument != null)
                        {
                            if (targetParent != null)
                            {
                                source.SourceDocument.SetParentId(targetParent.SourceDocument.ID);
                            }
                            else
                            {
                                WpDocument sourceId = source.SourceDocument;
                                guidNull = null;

                                sourceId.SetParentId(guidNull);
                            }
                        }
                    }
                }

                int insertIndex = GenericMoveInsert<WpDocTreeItem,ITreeItem>(source, parentChildren, index);

                _repository.SetModified(true);
            }

            return result;
        }

        /// <summary>
        /// Überprüfung, ob der Move von einen bestimmten Mutter und Index gemacht werden kann
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool CanCopy(IEnumerable<WpDocTreeItem> source, WpSumTreeItem target)
        {
            bool result = false;

            if (target != null)
            {
                // A target that already has a data entry page assigned never accepts a copy.
                decimal? pageNumber = target.GetAssignedDataEntry();
                if (pageNumber.HasValue)
                {
                    return false;
                }
            }

            // Der Parent Element darf nicht im Parent Objekt kopiert werden
            if (source.Any())
            {
                // && binds tighter than ||. A sum item copied onto something other than itself
                // passes. Otherwise no source may be the target itself, and the target must not
                // already hold a value for the first source document.
                if (source.First() is WpSumTreeItem && source.First() != target ||
                    source.Any(d => d.SourceDocument.ID == target.SourceDocument.ID) == false &&
                    target.Children.OfType<WpDocValTreeItem>().Any(v => v.SourceValue.DocumentId == source.First().SourceDocument.ID) == false)
                {
                    result = true;
                }
            }

            return result;
        }
        #endregion Move


        #region assistant methods

        /// <summary>
        /// The repository may return null, so this gives back an empty list instead.
        /// </summary>
        public List<WpDocument> GetDocuments() => _repository.GetDocuments() ?? new List<WpDocument>();
        public List<AccountToWpDocumentAssignment> GetAssignments() => _repository.GetWpDocAssignments() ?? new List<AccountToWpDocumentAssignment>();

        private bool IsItemOfThisTree(WpDocAssignmentTreeItem account)
        {
            if (account.Tree != null)
            {
                return account.Tree.TreeType == TreeType;
            }

            return false;
        }
        #endregion assistant methods

    }
}
