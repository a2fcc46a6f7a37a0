/*
 * Base view model for lazily loaded nodes of a WPF tree. A node built with lazy loading holds one
 * shared static placeholder child, so the tree can show an expander before any real children
 * exist. ForceLoadChildren swaps that placeholder for real children through the overridable
 * LoadChildren. It runs when the node's expansion changes and whenever Depth is read. Property
 * changes are reported through INotifyPropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GarlaLio.AccountingImport.ViewModels {
    public class TreeViewItemViewModel : INotifyPropertyChanged {
        readonly ObservableCollection<TreeViewItemViewModel> children;

        private bool isExpanded;
        private bool isSelected;

        /// <summary>
        /// Level of a root node; each step down subtracts one.
        /// </summary>
        public int ParentLevel = 5;
        #region Constructor

        protected TreeViewItemViewModel(TreeViewItemViewModel parent, bool lazyLoadChildren) {
            Parent = parent;

            children = new ObservableCollection<TreeViewItemViewModel>();

            if (lazyLoadChildren) {
                // The placeholder is one instance shared by every node, and HasDummyChild tests
                // for it by reference.
                children.Add(DummyChild);
            }
        }

        #endregion // Constructor

        #region Base Members

        /// <summary>
        /// Returns the logical child items of this object.
        /// </summary>
        public ObservableCollection<TreeViewItemViewModel> Children {
            get { return children; }
        }

        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is expanded.
        /// </summary>
        public bool IsExpanded {
            get { return this.isExpanded; }
            set {
                if (value != this.isExpanded) {
                    this.isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                    // Expanding opens every ancestor too, so a deep node reveals its whole path;
                    // collapsing does not propagate.
                    if (isExpanded && Parent != null) {
                        Parent.IsExpanded = true;
                    }

                    this.ForceLoadChildren();
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the TreeViewItem 
        /// associated with this object is selected.
        /// </summary>
        public bool IsSelected {
            get { return this.isSelected; }
            set {
                if (value != this.isSelected) {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Loads children and recurses through the whole subtree, so reading it loads every level.
        /// A leaf gives 1; a node whose deepest child is a leaf gives 2.
        /// </summary>
        public int Depth {
            get {
                ForceLoadChildren();

                int maxItemDepth = 0;
                if (this.Children != null && this.Children.Count > 0) {
                    maxItemDepth = 0;
                    foreach (TreeViewItemViewModel item in Children) {
                        int itemDepth = item.Depth;
                        if (itemDepth > maxItemDepth) {
                            maxItemDepth = itemDepth;
                        }
                    }
                }
                return maxItemDepth + 1;
            }
        }

        /// <summary>
        /// Counts down from the root's ParentLevel. With the default 5, a root is 5, its children 4
        /// and its grandchildren 3.
        /// </summary>
        public int Level {
            get {
                if (this.Parent == null) {
                    return ParentLevel;
                }
                return Parent.Level - 1;
            }
        }

        protected virtual void LoadChildren() {

        }
        /// <summary>
        /// Loads only while the placeholder is the sole child, so repeated calls do nothing. Clear
        /// runs first so the placeholder is gone before overrides add children.
        /// </summary>
        public void ForceLoadChildren() {
            if (HasDummyChild) {
                Children.Clear();
                LoadChildren();
            }
        }

        #endregion // Base Members

        #region Presentation Members

        #region Properties

        public TreeViewItemViewModel Parent {
            get;
            set;
        }


        #endregion // Properties

        #endregion // Presentation Members

        #region Data

        /// <summary>
        /// Shared placeholder built with the private constructor, which leaves its Children
        /// collection unassigned.
        /// </summary>
        private static readonly TreeViewItemViewModel DummyChild = new TreeViewItemViewModel();

        #endregion // Data

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// True only when the list holds exactly the placeholder instance and nothing else.
        /// </summary>
        public bool HasDummyChild { get { return Children.Count == 1 && Children[0] == DummyChild; } }

        private TreeViewItemViewModel() { }
    }
}
