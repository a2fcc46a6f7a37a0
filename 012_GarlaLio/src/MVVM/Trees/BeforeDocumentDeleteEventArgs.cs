/*
 * Describes a pending delete of a tree item, which a handler can cancel through the inherited
 * Cancel flag. The item and whether its parent must be deleted too are fixed by the constructor
 * and readable only afterward.
 */
using System.ComponentModel;

namespace GarlaLio.MVVM.Trees
{
    public class BeforeDocumentDeleteEventArgs : CancelEventArgs
    {
        private bool _MustDeleteParent;
        private WpDocTreeItem _TargetItem;

        public BeforeDocumentDeleteEventArgs(WpDocTreeItem targetItem, bool mustDeleteParent)
        {
            MustDeleteParent = mustDeleteParent;
            TargetItem = targetItem;
        }

        public bool MustDeleteParent
        {
            get { return _MustDeleteParent; }
            private set { _MustDeleteParent = value; }
        }

        public WpDocTreeItem TargetItem
        {
            get { return _TargetItem; }
            private set { _TargetItem = value; }
        }
    }
}
