/*
 * Keeps a forest of tree items in an observable root list and walks it recursively. Adding an item
 * to the roots clears its parent link and links it to this tree, and removing a root clears its
 * tree link. Searches recurse through GetChildren and yield the items of a requested type, either
 * parent before children or children before parent. Selection lookup, removal, expand/collapse and
 * depth queries are built on these walks. TreeChildrenCollection is an observable list that can
 * report which tree it belongs to, either directly or through its owning item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;


namespace MinoTia.Algorithm
{
    public class Tree : ITree
    {
        public Tree()
        {
            // make it so that this collection is always a TreeChildrenCollection
            _roots = new TreeChildrenCollection<ITreeItem>(this);
            // Subscribing in the constructor routes every later change to Roots through the
            // handler, including changes made through the public Roots property.
            _roots.CollectionChanged += Roots_CollectionChanged;
        }


        private readonly ObservableCollection<ITreeItem> _roots = null;
        
        /// <summary>
        /// Nullable so that an unset mode can be told apart internally; the getter reads null as
        /// false.
        /// </summary>
        private bool? _isMoveMode = null;
        
        public bool IsMoveMode
        {
            get
            {
                return _isMoveMode == null ? false : _isMoveMode.Value;
            }
            set
            {
                _isMoveMode = value;
            }
        }

        
        private void Roots_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset raises no NewItems or OldItems, so on Clear the removed roots keep their tree
            // reference; a Move keeps the same roots, so only Add, Remove and Replace are handled here.
            if (e.Action != NotifyCollectionChangedAction.Reset
                && e.Action != NotifyCollectionChangedAction.Move)
            {
                if (e.NewItems != null)
                {
                    var items = e.NewItems.OfType<ITreeItem>();
                    foreach (ITreeItem item in items)
                    {
                        // The parent link is cleared before the tree link is set, so a root never
                        // keeps a parent; the bool results are overwritten and not acted on.
                        bool result = item.SetParent(null);
                        result = item.SetTree(this);
                    }
                }

                if (e.OldItems != null)
                {
                    var items = e.OldItems.OfType<ITreeItem>();
                    foreach (ITreeItem item in items)
                    {
                        // Only the tree link is cleared; a removed root already had no parent.
                        item.SetTree(null);
                    }
                }
            }
        }


        public ObservableCollection<ITreeItem> Roots
        {
            get
            {
                return _roots;
            }
        }
        
        public IList<ITreeItem> GetRoots()
        {
            return _roots;
        }


        /// <summary>
        /// Returns the largest Depth in the subtree, counting the item itself. For example, a root
        /// at depth 0 with a grandchild at depth 2 gives 2.
        /// </summary>
        private int GetMaxDepth(ITreeItem treeItem)
        {
            int maxDepth = treeItem.Depth;
            foreach (var childItem in treeItem.GetChildren().OfType<ITreeItem>())
            {
                int childDepth = GetMaxDepth(childItem);
                if (childDepth > maxDepth)
                {
                    maxDepth = childDepth;
                }
            }
            return maxDepth;
        }

        
        /// <summary>
        /// Starting at 0 means an empty tree yields 0 and negative depths never win.
        /// </summary>
        public int GetMaxDepth()
        {
            int maxDepth = 0;
            foreach(var rootItem in GetRoots())
            {
                int rootDepth =  GetMaxDepth(rootItem);
                if (rootDepth > maxDepth)
                {
                    maxDepth = rootDepth;
                }
            }
            return maxDepth;
        }
        
        
        /// <summary>
        /// Each child subtree is yielded before the item itself (post-order), so leaves come first
        /// and the start item comes last.
        /// </summary>
        public IEnumerable<T> FindAllTreeItemsDFS<T>(ITreeItem currentItem) where T : ITreeItem
        {
            foreach (var childItem in currentItem.GetChildren().OfType<ITreeItem>())
            {
                foreach (var foundItem in FindAllTreeItemsDFS<T>(childItem))
                {
                    yield return foundItem;
                }
            }

            // Items not of type T are skipped, but their descendants have already been searched.
            if (currentItem is T)
            {
                yield return (T)(object)currentItem;
            }
        }


        /// <summary>
        /// The item is yielded before its descendants, and each child subtree is finished before
        /// the next sibling starts. The result is parent-first depth order, not level by level.
        /// </summary>
        public IEnumerable<T> FindAllTreeItemsBFS<T>(ITreeItem currentItem) where T : ITreeItem
        {
            if (currentItem is T)
            {
                yield return (T)(object)currentItem;
            }

            foreach (var childItem in currentItem.GetChildren().OfType<ITreeItem>())
            {
                foreach(var foundItem in FindAllTreeItemsBFS<T>(childItem))
                {
                    yield return foundItem;
                }
            }
        }

        
        /// <summary>
        /// Uses the parent-first walk when no strategy is given.
        /// </summary>
        public IEnumerable<T> FindAllTreeItems<T>() where T : ITreeItem
        {
            return FindAllTreeItems<T>(TreeTraversal.BreadthFirst);
        }

        public IEnumerable<T> FindAllTreeItems<T>(TreeTraversal strategy) where T : ITreeItem
        {
            foreach(var rootItem in GetRoots())
            {
                switch(strategy)
                {
                    case TreeTraversal.DepthFirst:
                        foreach (var foundItem in FindAllTreeItemsDFS<T>(rootItem))
                        {
                            yield return foundItem;
                        }
                        break;
                    case TreeTraversal.BreadthFirst:
                    // Any unrecognised strategy value also falls through to the parent-first walk.
                    default:
                        foreach (var foundItem in FindAllTreeItemsBFS<T>(rootItem))
                        {
                            yield return foundItem;
                        }
                        break;
                }                
            }             
        }

        public IEnumerable<T> FindSelectedTreeItems<T>() where T : ITreeItem
        {
            // Filtering happens lazily, so each enumeration walks the whole tree again.
            return FindAllTreeItems<T>(TreeTraversal.DepthFirst)
                            .Where((ti) => ti.IsSelected);
        }

        
        /// <summary>
        /// Returns false for null, for an item linked to another tree, or for an item that is not
        /// attached. Otherwise the result depends on whether the item is a root or a nested item.
        /// </summary>
        public bool RemoveTreeItem<T>(T item) where T : ITreeItem
        {
            bool result = false;

            if (item != null)
            { 
                if ((item.GetTree() == this)
                    && item.IsAttached)
                {
                    if (item.GetParent() == null)
                    {
                        // Removing from the root list fires the handler, which clears the item's
                        // tree link.
                        result = GetRoots().Remove(item);
                    }
                    else
                    {
                        result = item.SetParent(null);
                    }
                }
            }

            return result;
        }



        public void CollapseExpandAll(bool expand)
        {
            foreach (var rootItem in GetRoots())
            {
                CollapseExpand(rootItem, expand);
            }
        }

        /// <summary>
        /// Sets the flag on the item and on every descendant, not just on one level.
        /// </summary>
        public void CollapseExpand(ITreeItem item, bool expand)
        {
            foreach (var foundItem in this.FindAllTreeItemsBFS<ITreeItem>(item))
            {
                 foundItem.IsExpanded = expand;
            }
        }
    }



    public class TreeChildrenCollection<T> : ObservableCollection<T>
    {
        private readonly ITree _tree;
        /// <summary>
        /// When the collection belongs to an item, the tree is read from that item on each call, so
        /// it follows the item's current tree. Otherwise it returns the tree given at construction.
        /// </summary>
        public ITree Tree
        {
            get {

                if (_treeItem != null)
                {
                    return _treeItem.GetTree();
                }

                return _tree;                
            }
        }



        private readonly ITreeItem _treeItem;        
        public ITreeItem TreeItem
        {
            get
            {
                return _treeItem;
            }
        }

        /// <summary>
        /// The two constructors are exclusive: one of the two fields is always left null.
        /// </summary>
        public TreeChildrenCollection(ITree tree)
        {
            _tree = tree;
            _treeItem = null;
        }

        public TreeChildrenCollection(ITreeItem treeItem)
        {
            _tree = null;
            _treeItem = treeItem;
        }
    }
}
