/*
 * Generic tree node that holds its tree, a typed parent and an observable list of children, and
 * keeps each child's parent link in step with that list. Adding an item to Children sets its
 * parent to this node, and removing it clears that parent, through the collection-changed handler.
 * Public tree and parent setters go through SyncTreeStructureChanges, while the Directly variants
 * only assign the field. Position and Depth are derived from the parent chain, and expanding a
 * node also expands its ancestors.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace MinoTia.Algorithm
{
    public partial class TTreeItem<TTree, TParent, TChild> : ITTreeItem<TParent, TChild>, ITreeItem, INotifyPropertyChanged
        where TTree : class, ITree
        where TParent : class, ITreeItem
        where TChild : class, ITreeItem
    {
        #region Attributes

        /// <summary>
        /// Static, so one flag is shared by every instance of the same closed generic type.
        /// </summary>
        protected static bool IsSyncTreeStructureChangesInProgress = false;

        private ITree                                  _tree;
        private TParent                                _parent;
        private readonly ObservableCollection<TChild> _children;

        protected bool _isSelected = false;
        private bool _isExpanded = false;

        #endregion

        #region Constructors

        public TTreeItem(ITree tree) : this(tree, null) { }

        public TTreeItem(ITree tree, TParent parent)
        {
            _tree = tree;
            _parent = parent;
            // Subscribing here means every later change to the list, including items added by
            // subclasses, passes through Children_CollectionChanged.
            _children = new TreeChildrenCollection<TChild>(this);
            _children.CollectionChanged += Children_CollectionChanged;
        }
        
        /// <summary>
        /// For Reset both item lists are null, so no parent is changed. For Replace, the new items
        /// get this node as parent before the old ones are cleared.
        /// </summary>
        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NotifyCollectionChangedAction.Move doesn't change parent
            if (e.Action != NotifyCollectionChangedAction.Move)
            {
                if (e.NewItems != null)
                    foreach (ITreeItem item in e.NewItems.OfType<ITreeItem>())
                        item.SetParent(this);

                if (e.OldItems != null)
                    foreach (ITreeItem item in e.OldItems.OfType<ITreeItem>())
                        item.SetParent(null);
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.Conditional("DEBUG")]
        public void VerifyPropertyName(string propertyName)
        {
            if (System.ComponentModel.TypeDescriptor.GetProperties(this)[propertyName] == null)
                Debug.Assert(false, String.Format("Invalid property name: {0}", propertyName));
        }

        #endregion

        #region ITree


        public ITree GetTree()
        {
            return _tree;
        }

        /// <summary>
        /// Keeps the current parent and returns whatever SyncTreeStructureChanges reports.
        /// </summary>
        public bool SetTree(ITree tree)
        {
            return SyncTreeStructureChanges(this, tree, GetParent());
        }

        public void SetTreeDirectly(ITree tree)
        {
            // The cast throws InvalidCastException for a tree that is not a TTree, while null
            // passes through.
            _tree = (TTree)tree;
        }

        public TTree Tree
        {
            // Returns null when the stored tree is not a TTree, since the constructors store any
            // ITree without a cast.
            get { return GetTree() as TTree; }
            set { SetTree(value); }
        }

        /// <summary>Used when client wants to validate tree structure manually
        /// Useful while debugging SetParent injections
        /// If validation fails and DEBUG is turned on an ArgumentException will be thrown</summary>
        [System.Diagnostics.Conditional("DEBUG")]
        protected static void DebugValidation(ITreeItem treeItem)
        {
            // Throws on the first child whose parent is not this exact instance, then on any child
            // that appears more than once by its Equals and GetHashCode. Calls are dropped from
            // non-DEBUG builds.
            var children = treeItem.GetChildren().OfType<ITreeItem>().ToList();

            // 1. All children must have same parrent
            foreach (ITreeItem c in children)
            {
                if (!ReferenceEquals(c.GetParent(), treeItem))
                    throw new ArgumentException("Child has different parent that the one that contains it: " + c.GetParent());
            }

            // 2. child node cannot occur more than once
            var duplicates = children.GroupBy(c => c).Where(g => g.Count() > 1).ToList();
            if (duplicates.Any())
                throw new ArgumentException(String.Format("One or more children nodes occur more than once: {0}", String.Join(", ", duplicates.Select(c => c.ToString() ?? "").ToArray())));
        }

        /// <summary>Sets the tree on the item and, recursively, on all of its child nodes</summary>
        private static void SetTreeDirectlyRec(ITreeItem item, ITree tree)
        {
            // Walks depth-first, setting the tree on the item before its children, and a null item
            // ends that branch.
            if (item != null)
            {
                item.SetTreeDirectly(tree);
                foreach (ITreeItem child in item.GetChildren().OfType<ITreeItem>())
                    SetTreeDirectlyRec(child, tree);
            }
        }

        #endregion

        #region ITreeItem

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged.</summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }


        public TParent Parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public ITreeItem GetParent()
        {
            return _parent;
        }


        /// <summary>Returns false if unable to sync tree, in edge case if newValue already has a parent need to wait for that onChangeComplete to fire</summary>
        public virtual bool SetParent(ITreeItem value)
        {   
            // Keeps the current tree and hands the parent change to SyncTreeStructureChanges.
            return SyncTreeStructureChanges(this, this.GetTree(), value); 
        }

        public void SetParentDirectly(ITreeItem parent)
        {
            // Only assigns the field and leaves the parent's Children list as it is. The cast
            // throws for a non-null parent that is not a TParent.
            _parent = (TParent)parent;
        }

        public ITreeItem GetRootParent()
        {
            // Returns the topmost ancestor, or null for a node without a parent; for example, for
            // C under B under A it returns A.
            ITreeItem parent = GetParent();
            while (parent != null && parent.GetParent() != null)
                parent = parent.GetParent();
            return parent;
        }


        public ObservableCollection<TChild> Children { get { return _children; } }

        public IList GetChildren()
        {
            return _children;
        }

        public virtual int Position
        {
            // For example, the child at index 2 gets 1000 * (100 + 2) = 102000, so siblings are
            // 1000 apart, and a root returns 1.
            get { return Parent == null ? 1 : 1000 * (100 + Parent.GetChildren().IndexOf(this)); }
            // Here the position follows the place in the parent's list; items that store a
            // position of their own (document and account nodes) override both accessors.
            set { }
        }

        public virtual int Depth
        {
            // A root has depth 100 and each level adds one, so a grandchild of a root has depth
            // 102.
            get { return Parent == null ? 100 : Parent.Depth + 1; }
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Setting true recurses through Parent.IsExpanded until it reaches a root or an
                // ancestor that is already expanded, while setting false changes only this node.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");

                    // Expand all the way up to the root parent
                    if (_isExpanded)
                        if (Parent != null)
                            Parent.IsExpanded = true;
                }
            }
        }

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            // Uses the derived Depth and Position, so the text changes as the node moves within
            // the tree.
            return string.Format("Depth {0} Position {1} - Has {2} child(ren)", Depth, Position, Children.Count);
        }

        #endregion
    }
}
