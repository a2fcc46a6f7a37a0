using System.Linq;

namespace MinoTia.Algorithm
{
    public partial class TTreeItem<TTree, TParent, TChild>
    {
        /// <summary>
        /// True while the item has a tree and stands where it says it does: in its parent's
        /// children, or among the tree's roots when it has no parent.
        /// </summary>
        public bool IsAttached
        {
            get
            {
                var tree = GetTree();
                if (tree == null)
                    return false;

                var parent = GetParent();
                return parent == null ? tree.GetRoots().Contains(this) : parent.GetChildren().Contains(this);
            }
        }

        /// <summary>
        /// Moves the item to the new parent (out of the old parent's children, into the new one's)
        /// and sets the tree on the item and its whole subtree; an item under a parent that has a
        /// tree takes that tree. Calls made by the collection handlers while a sync runs return
        /// false and change nothing, since the sync itself keeps both sides matched.
        /// </summary>
        protected static bool SyncTreeStructureChanges(ITreeItem item, ITree newTree, ITreeItem newParent)
        {
            if (IsSyncTreeStructureChangesInProgress)
                return false;

            IsSyncTreeStructureChangesInProgress = true;
            try
            {
                var oldParent = item.GetParent();
                if (!ReferenceEquals(oldParent, newParent))
                {
                    if (oldParent != null)
                        oldParent.GetChildren().Remove(item);

                    item.SetParentDirectly(newParent);

                    if (newParent != null && !newParent.GetChildren().Contains(item))
                        newParent.GetChildren().Add(item);
                }

                var tree = newParent != null && newParent.GetTree() != null ? newParent.GetTree() : newTree;
                SetTreeDirectlyRec(item, tree);

                if (newParent != null)
                    DebugValidation(newParent);

                return true;
            }
            finally
            {
                IsSyncTreeStructureChangesInProgress = false;
            }
        }
    }
}
