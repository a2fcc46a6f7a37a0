using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Controls;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM.View;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees
{
    public partial class WpTreeItemMoveHelper
    {
        /// <summary>
        /// Shows or hides the adorner's up/down buttons for an assignment entry on hover; a new
        /// command is created on every get.
        /// </summary>
        public ICommand AssignmentItemMouseEnterCommand => new RelayCommand<TreeViewItem>(x =>
        {
            var itemCollection = GetSourceList(x);
            if(itemCollection == null)
                return;

            var wpDocAssignmentTreeItem = x.DataContext as WpDocAssignmentTreeItem;
            if(wpDocAssignmentTreeItem == null)
                return;

            var treeView = UIHelper.TryFindParent<TreeView>(x);
            var info = treeView.Tag as TreeViewTagInformation;

            var canMove = true;
            if (info != null && info.GetSourceType() == typeof (WpTree))
            {
                // With a source tree of category above 1, moving depends on whether that tree
                // contains the hovered assignment.
                if (info.GetSourceItem().CategoryId > 1)
                {
                    canMove = info.GetSourceItem().Contains(wpDocAssignmentTreeItem);
                }
            }

            var index = itemCollection.IndexOf(wpDocAssignmentTreeItem);

            var adorner = GetAdorner(x);
            if (adorner == null)
                return;

            if (index == 0 | canMove)
                adorner.MoveUpButtonVisibility = Visibility.Visible;
            else
                adorner.MoveUpButtonVisibility = Visibility.Hidden;

            if (index != (itemCollection.Count - 1) && !canMove)
                adorner.MoveDownButtonVisibility = Visibility.Visible;
            else
                adorner.MoveDownButtonVisibility = Visibility.Hidden;
        });

        public ICommand MouseEnterCommand => new RelayCommand<TreeViewItem>(x =>
        {
            var itemCollection = GetSourceList(x);
            if(itemCollection == null)
                return;

            var wpDocTreeItem = x.DataContext as WpDocTreeItem;
            if(wpDocTreeItem == null)
                return;

            // Entries without a class, SonderpostenBilanz, document groups and fixed-position
            // documents get no buttons; MouseLeave keeps them hidden.
            if (wpDocTreeItem.DocumentClassName == null || (wpDocTreeItem.DocumentClassName == WpDefaultDocumentClass.SonderpostenBilanz
                || wpDocTreeItem.Document != null && (WpDefaultDocumentGuid.IsDocumentGroup(wpDocTreeItem.Document.Guid) || wpDocTreeItem.Document.IsFixedPosition)))
                return;

            var index = itemCollection.IndexOf(wpDocTreeItem);

            var adorner = GetAdorner(x);
            if (adorner == null)
                return;

            var upVisibility = Visibility.Hidden;
            if (index == 0)
            {
                upVisibility = Visibility.Visible;
            }
            else if (index >= 1)
            {
                var previousItem = itemCollection[index - 1] as WpDocTreeItem;
                var item2 = itemCollection[index - 2] as WpDocTreeItem;

                if (previousItem != null && previousItem.Document != null && previousItem.Document.IsFixedPosition
                    && item2 != null
                    && item2.Document != null && item2.Document.IsFixedPosition)
                {
                    upVisibility = Visibility.Visible;
                }
            }

            adorner.MoveUpButtonVisibility = upVisibility;

            var downVisibility = Visibility.Hidden;
            if (index != (itemCollection.Count - 1))
            {
                // The next entry may be any tree item, so only IWpTreeItem members are read until
                // it is known to be a document.
                var nextItem = itemCollection[index + 1] as IWpTreeItem;
                WpDocTreeItem nextDoc = null;
                WpDocTreeItem secondNextDoc = null;

                // A second following entry is only read when one exists, so index + 2 stays inside
                // the collection.
                if (index < (itemCollection.Count - 2) && nextItem != null)
                {
                    nextDoc = nextItem as WpDocTreeItem;
                    if (nextDoc != null)
                    {
                        if (nextDoc.Document != null && nextDoc.Document.IsFixedPosition)
                        {
                            if (itemCollection[index + 2] != null)
                            {
                                secondNextDoc = itemCollection[index + 2] as WpDocTreeItem;
                            }
                        }
                    }
                }

                // Down is hidden before SonderpostenBilanz or an entry without a class, for
                // groups, and when the next two entries are both fixed.
                if (nextItem == null || nextItem.DocumentClassName == null
                    || nextItem.DocumentClassName == WpDefaultDocumentClass.SonderpostenBilanz
                    || wpDocTreeItem.Document != null && WpDefaultDocumentGuid.IsDocumentGroup(wpDocTreeItem.Document.Guid)
                    || nextDoc != null && nextDoc.Document != null && nextDoc.Document.IsFixedPosition
                    && secondNextDoc != null
                    && secondNextDoc.Document != null && secondNextDoc.Document.IsFixedPosition)
                {
                    downVisibility = Visibility.Hidden;
                }
                else
                {
                    downVisibility = Visibility.Visible;
                }
            }

            adorner.MoveDownButtonVisibility = downVisibility;
        });

        /// <summary>
        /// Hides both buttons whenever the pointer leaves, whatever the enter commands set.
        /// </summary>
        public ICommand MouseLeaveCommand => new RelayCommand<TreeViewItem>(x =>
        {
            var adorner = GetAdorner(x);
            if (adorner == null)
                return;

            adorner.MoveUpButtonVisibility = Visibility.Hidden;
            adorner.MoveDownButtonVisibility = Visibility.Hidden;
        });

        public ICommand MoveUpCommand => new RelayCommand<TreeViewItem>(x => MoveItem(x, true));

        public ICommand MoveDownCommand => new RelayCommand<TreeViewItem>(x => MoveItem(x, false));

        /// <summary>
        /// Moves a document one step up or down, within its parent's list when it has a parent
        /// container, else within the TreeView's root list.
        /// </summary>
        protected void MoveItem(TreeViewItem x, bool moveUp)
        {
            var item = x.DataContext as WpDocTreeItem;
            if (item == null)
                return;

            var parentItem = GetParentItem(x);
            if (parentItem == null)
            {
                var list = GetSourceItems(x);
                var index = list.IndexOf(item);
                // As in the tree case, down uses + 2 (item at 2 goes to 4, behind its next
                // sibling); up uses - 1.
                var insertIndex = moveUp ? index - 1 : index + 2;
                item.Tree.GenericMoveInsert(item, list, insertIndex);
                return;
            }

            var sources = GetSourceItemsTree(x);
            var sourceIndex = sources.IndexOf(item);
            // Index within the TreeView's root source; the first root entry is expected to be the
            // WpTree that performs the move.
            var targetIndex = moveUp ? sourceIndex - 1 : sourceIndex + 2;
            var tree = sources.First() as WpTree;
            if(tree == null)
                return;

            tree.GenericMoveInsert(item, sources, targetIndex);
        }

        public void MoveItemInTreeView(TreeViewItem x, bool moveUp)
        {
            var treeView = UIHelper.TryFindParent<TreeViewItemEx>(x);
            // sibling
            List<TreeViewItemEx> supportLines = null;
            if (treeView != null)
            {
                supportLines =
                    UIHelper.FindChildren<TreeViewItemEx>(treeView)
                        .Where(it =>
                        {
                            var movedItem = x.DataContext as WpDocTreeItem;
                            // Only items with the same Parent as the moved item count as siblings,
                            // so the positions below are within that one group.
                            if (movedItem != null && it.DataContext as WpDocTreeItem != null)
                                return ((WpDocTreeItem)it.DataContext).Parent == movedItem.Parent;

                            return false;
                        })
                        .ToList();
            }

            if (supportLines != null)
            {
                // Position of the moved container among its siblings; if it is not in the list
                // this equals the list count.
                var index = supportLines.TakeWhile(it => it != x).Count();
                // Down targets index + 2, the slot after the next sibling: an item at 3 aims at 5,
                // past the sibling at 4.
                var insertIndex = moveUp ? index - 1 : index + 2;

                // The target is clamped into the sibling range so ElementAt below cannot throw at
                // the first or last entry.
                if (insertIndex < 0)
                    insertIndex = 0;

                if (insertIndex >= supportLines.Count)
                    insertIndex = supportLines.Count - 1;

                var viewItem = supportLines.ElementAt(insertIndex);
                var wpDocTreeItem = viewItem.DataContext as WpDocTreeItem;
                if(wpDocTreeItem == null)
                    return;

                var sources = GetSourceItemsTree(x);
                var targetIndex = sources.IndexOf(wpDocTreeItem);

                // The mapping is copied from the new neighbour before the move, while the sibling
                // positions still match the view.
                SetItemMappingInTreeView(treeView, supportLines, index, null, insertIndex, true);

                var tree = sources.First() as WpTree ;
                if(tree == null)
                    return;

                tree.GenericMoveInsert(x.DataContext as WpDocTreeItem, sources, targetIndex);
            }
        }

        /// <summary>
        /// Searches every TreeView in the main window for a container showing the item; returns
        /// null if none is realized, e.g. while collapsed.
        /// </summary>
        protected static TreeView FindTreeViewFor(WpDocTreeItem wpTreeItem)
        {
            var mainWindow = Application.Current.MainWindow;
            var treeViews = UIHelper.FindChildren<TreeView>(mainWindow);
            TreeView result = null;
            foreach (var treeView in treeViews)
            {
                if (UIHelper.FindChildren<TreeViewItem>(treeView).Any(it => Equals(wpTreeItem, it.DataContext as WpDocTreeItem)))
                {
                    result = treeView;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the header/footer mapping of a document placed under parent at insertIndex from the
        /// sibling that then sits above it.
        /// </summary>
        public static void SetItemMapping(WpDocument item, WpDocTreeItem parent, int insertIndex, bool overrideMapping = false)
        {
            if (parent == null)
                return;

            // A document that already has a header/footer mapping keeps it unless overrideMapping
            // is set.
            if(!overrideMapping && item.CorrespondingHeadersAndFootersId != 0)
                return;

            // Entries under the SonderpostenBilanz parent and document groups themselves get no
            // mapping.
            if (parent.Document.Guid.Equals(WpDefaultDocumentGuid.SonderpostenBilanz)
                || WpDefaultDocumentGuid.IsDocumentGroup(item.Guid))
                return;

            var tv = FindTreeViewFor(parent);
            if(tv == null)
                return;

            var groupContainer = UIHelper.FindChildren<TreeViewItemEx>(tv).FirstOrDefault(it => it.DataContext == parent);
            if (groupContainer == null)
                return;

            // Only direct children of the group container, not deeper descendants, so the indices
            // match parent.Items.
            var siblings =
                UIHelper.FindChildren<TreeViewItemEx>(tv)
                    .Where(it => UIHelper.TryFindParent<TreeViewItemEx>(it) == groupContainer)
                    .ToList();

            if (!siblings.Any())
                return;

            // targetId stays -1 when the document has no container yet; SetItemMappingInTreeView
            // then uses the passed document instead.
            var refId = 0;
            var targetId = -1;
            foreach (var it in siblings)
            {
                var doc = it.DataContext as WpDocTreeItem;
                if (doc != null)
                {
                    if (doc.Document == item)
                    {
                        targetId = refId;
                        break;
                    }
                }

                refId++;
            }

            refId = 0;
            var prevTarget = -1;
            // prevTarget stays -1 if no container shows this entry; the mapping then falls back to
            // the first sibling.
            var previousSibling = parent.Items.ElementAtOrDefault(insertIndex);
            foreach (var it in siblings)
            {
                if(previousSibling == it.DataContext)
                {
                    prevTarget = refId;
                    break;
                }

                refId++;
            }

            SetItemMappingInTreeView(groupContainer, siblings, targetId, item, prevTarget, true);
        }

        /// <summary>
        /// Gives the moved document, and the documents directly under its container, the
        /// header/footer id of the sibling just above insertIndex.
        /// </summary>
        public static void SetItemMappingInTreeView(TreeViewItemEx parent, IEnumerable<TreeViewItemEx> tvItems, int sourceIndex, WpDocument sourceDoc, int insertIndex, bool overrideMapping = false)
        {
            var id = 0;
            TreeViewItemEx prevTreeViewItem = null;
            WpDocument item2 = null;
            var siblings = tvItems.ToList();
            // A negative sourceIndex means the document has no container here, so sourceDoc is
            // used instead.
            if (sourceIndex >= 0)
            {
                prevTreeViewItem = siblings.ElementAt(sourceIndex);
                var treeViewItem = prevTreeViewItem.DataContext as WpDocTreeItem;

                if (treeViewItem != null)
                    item2 = treeViewItem.Document;
            }
            else
            {
                item2 = sourceDoc;
            }

            // The neighbour is the entry above the insert position; for insertIndex 0, 1 or a
            // negative value the first sibling is used.
            var prevIdx = insertIndex - 1;
            if (prevIdx <= 0)
            {
                id = 0;
                prevIdx = 0;
            }

            if (id == 0)
            {
                var prevItem = siblings.ElementAt(prevIdx).DataContext as WpDocTreeItem;

                if (prevItem != null)
                    id = prevItem.Document.CorrespondingHeadersAndFootersId;
            }

            if (id != 0)
            {
                if (item2 != null)
                {
                    // Without overrideMapping an existing different id is left alone, so this only
                    // writes when the ids already agree.
                    if (item2.CorrespondingHeadersAndFootersId == id || overrideMapping)
                    {
                        item2.CorrespondingHeadersAndFootersId = id;

                        // Children of the moved container follow its new mapping so a moved group
                        // keeps one header/footer set.
                        if (prevTreeViewItem != null)
                        {
                            var items = prevTreeViewItem.Items;
                            foreach (var s in items)
                            {
                                var prod = s as WpDocTreeItem;
                                if (prod != null)
                                    prod.Document.CorrespondingHeadersAndFootersId = id;
                            }
                        }
                    }
                }
            }
        }

        public ICommand MoveUpAssignmentItemCommand => new RelayCommand<TreeViewItem>(x => MoveAssignmentItem(x, true));

        public ICommand MoveDownAssignmentItemCommand => new RelayCommand<TreeViewItem>(x => MoveAssignmentItem(x, false));

        /// <summary>
        /// Same stepping rule as MoveItem, applied to assignment entries.
        /// </summary>
        protected void MoveAssignmentItem(TreeViewItem x, bool moveUp)
        {
            var item = x.DataContext as WpDocAssignmentTreeItem;
            if (item == null)
                return;

            var parentItem = GetParentItem(x);
            if (parentItem == null)
            {
                var list = GetSourceItems(x);
                var index = list.IndexOf(item);
                var insertIndex = moveUp ? index - 1 : index + 2;
                item.Tree.GenericMoveInsert(item, list, insertIndex);
                return;
            }

            var sources = GetSourceItemsTree(x);

            var sourceIndex = sources.IndexOf(item);
            var targetIndex = moveUp ? sourceIndex - 1 : sourceIndex + 2;
            var tree = sources.First() as WpTree;
            if(tree == null)
                return;

            tree.GenericMoveInsert(item, sources, targetIndex);
        }

        /// <summary>
        /// The enclosing container counts as parent only if it has items; null means the entry sits
        /// at the root.
        /// </summary>
        protected WpDocTreeItem GetParentItem(TreeViewItem item)
        {
            var parentItem = default(WpDocTreeItem);
            var treeViewItem = UIHelper.TryFindParent<TreeViewItem>(item);
            if (treeViewItem != null)
            {
                if (treeViewItem.HasItems)
                {
                    parentItem = treeViewItem.DataContext as WpDocTreeItem;
                }
            }

            return parentItem;
        }

        /// <summary>
        /// Null when there is no enclosing container or its ItemsSource is not a
        /// TreeChildrenCollection.
        /// </summary>
        protected TreeChildrenCollection<ITreeItem> GetSourceItems(TreeViewItem item)
        {
            var sources = default(TreeChildrenCollection<ITreeItem>);
            var treeViewItem = UIHelper.TryFindParent<TreeViewItem>(item);
            if (treeViewItem != null)
            {
                if (treeViewItem.HasItems)
                {
                    sources = treeViewItem.ItemsSource as TreeChildrenCollection<ITreeItem>;
                }
            }

            return sources;
        }

        protected TreeChildrenCollection<ITreeItem> GetSourceItemsTree(TreeViewItem item)
        {
            var sources = default(TreeChildrenCollection<ITreeItem>);
            var treeViewItem = UIHelper.TryFindParent<TreeView>(item);
            if (treeViewItem != null)
            {
                if (treeViewItem.HasItems)
                {
                    sources = treeViewItem.ItemsSource as TreeChildrenCollection<ITreeItem>;
                }
            }

            return sources;
        }

        /// <summary>
        /// Items of the enclosing container if it has any, else the items of the TreeView, else
        /// null.
        /// </summary>
        public ItemCollection GetAllItems(TreeViewItem item)
        {
            var itemCollection = default(ItemCollection);
            var treeViewItem = UIHelper.TryFindParent<TreeViewItem>(item);
            if (treeViewItem != null)
            {
                if (treeViewItem.HasItems)
                {
                    return treeViewItem.Items;
                }
            }

            var treeView = UIHelper.TryFindParent<TreeView>(item);
            if (treeView != null)
            {
                itemCollection = treeView.Items;
            }

            return itemCollection;
        }

        /// <summary>
        /// Falls back to item.Tree when GetTree returns null.
        /// </summary>
        public ObservableCollection<ITreeItem> GetAllItems(WpDocTreeItem item)
        {
            var tree = item.GetTree();
            if (tree == null)
            {
                return item.Tree.Items;
            }

            return tree.Items;
        }

        public ItemCollection GetSourceList(TreeViewItem item)
        {
            return item.Items;
        }

        public ItemCollection GetSourceList(TreeView item)
        {
            return item.Items;
        }

        /// <summary>
        /// True only when both buttons are found, tagged as UpButton and DownButton in the adorner.
        /// </summary>
        public bool GetButtons(TreeViewItem item, out Button upButton, out Button downButton)
        {
            upButton = null;
            downButton = null;

            var adorner = GetAdorner(item);
            if (adorner == null)
                return false;

            var child = ((FrameworkElement)adorner.Child);
            var uiComponent = UIHelper.FindChildren<Button>(child).ToList();

            if (!uiComponent.Any())
                return false;

            upButton =
                uiComponent.FirstOrDefault(
                    button =>
                        button.GetTag() != null &&
                        ((UiViewTag) button.GetTag()).IsButton(UiInformationType.UpButton));
            downButton =
                uiComponent.FirstOrDefault(
                    button =>
                        button.GetTag() != null &&
                        ((UiViewTag) button.GetTag()).IsButton(
                            UiInformationType.DownButton));

            return upButton != null && downButton != null;
        }

        /// <summary>
        /// First adorner in the visual subtree of item, or null when none is present.
        /// </summary>
        public TreeViewItemAdorner GetAdorner(DependencyObject item)
        {
            var result = UIHelper.FindChildren<TreeViewItemAdorner>(item).ToList();
            if(result.Any())
                return result.FirstOrDefault();

            return null;
        }
    }
}
