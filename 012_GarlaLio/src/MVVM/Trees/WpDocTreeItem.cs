/*
 * Wraps a WpDocument as a node of a WpTree and exposes its name, position, fixed sum and
 * current-year value to the view, raising property changes as they change. Each item listens to
 * its own Children collection, and UpdateDocPositions decides, by tree flags and type, whether a
 * change there calls for renumbering. Renumbering works on a copy of the children. It may first
 * merge in the root items of linked trees, then checks that positions rise, and if they don't,
 * rewrites them in steps of ten, merging in the tree's stored sibling documents where needed.
 * Fixed-sum and position changes walk up through the parents so each ancestor reports a new total.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using MinoTia;
using MinoTia.Algorithm;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.MVVM.Trees
{
    public partial class WpDocTreeItem : TTreeItem<WpTree, WpDocTreeItem, ITreeItem>, GarlaLio.MVVM.ViewModel.IPersistentViewModel,GarlaLio.Models.Entities.IWpTreeItem
    {        
        #region Fields
        /// <summary>
        /// The wrapped document, which may be null; then Name and CurrentYearValue give null,
        /// Position falls back to the base value and FixedSum reads _fixedSum.
        /// </summary>
        private readonly WpDocument _myDocument;        
        private bool _isValid;
        /// <summary>
        /// Backing value for FixedSum: read only when there is no document, but compared by the
        /// setter on every assignment to skip repeats.
        /// </summary>
        private decimal? _fixedSum;
 
        #endregion

        #region Constructors
        /// <summary>
        /// An existing fixed sum is copied through the FixedSum setter, so the new item raises a
        /// FixedSum change and notifies its ancestors at creation; a null sum leaves _fixedSum
        /// null.
        /// </summary>
        public WpDocTreeItem(WpTree tree, WpDocTreeItem parent, WpDocument document) : base(tree, parent)
        {
            _isValid = false;            
            _myDocument = document;                        
            if(document != null)
            {                   
                if (document.FixedSum.HasValue)
                {                    
                    FixedSum = document.FixedSum;
                }
            }
            // Each item renumbers its own children through the static handler, which finds the
            // changed collection through the sender.
            Children.CollectionChanged += UpdateDocPositions;
        }
        #endregion

        protected virtual void OnResetIsFinishedAndApproved(System.EventArgs e)
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot turn the call into a null invocation.
            var h = ResetIsFinishedAndApproved;
            if (h != null)
            {
                h(this, e);
            }
        }

        #region types
        public enum WpDocTreeItemType
        {
            WpDocument,
            WpDavonDocument,
            WpBlockDocument,
            WpSumDocument,
            WpChangeDocument
        }
        #endregion
       
        #region Fields
        public event EventHandler ResetIsFinishedAndApproved;
        #endregion
        /// <summary>
        /// Acts only for a WpTree and only when the collection holds an item with no parent, that
        /// is, root-level items. It follows the chain of next linked trees, then the chain of
        /// previous ones, merging each tree's roots into numberedCollection by position so the
        /// renumbering that follows sees all linked roots together.
        /// </summary>
        public static void AddWpDocumentsFromLinkedTrees(ITree tree, List<ITreeItem> numberedCollection, WpDocTreeItem insertedDocument)
        {
            WpTree matrixTree = tree as WpTree;
            if (matrixTree != null)
            {
                if (numberedCollection != null)
                {
                    if (numberedCollection.Any(d => d.GetParent() == null))
                    {
                        WpTree subTree = matrixTree.NextLinkedTree;
                        WpTree supTree = matrixTree.PrevLinkedTree;
                        while (subTree != null)
                        {
                            var newCollection = subTree.Roots.ToList();
                            AddDocsFromList(numberedCollection, newCollection,insertedDocument);
                            subTree = subTree.NextLinkedTree;
                        }

                        while (supTree != null)
                        {
                            var newCollection = supTree.Roots.ToList();
                            AddDocsFromList(numberedCollection, newCollection,insertedDocument);
                            supTree = supTree.PrevLinkedTree;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two-pointer merge of newCollection into numberedCollection, taken as ordered by
        /// Position. A new item goes in before the first existing item whose position is not lower,
        /// so on a tie the new item comes first; insertedDocument is stepped over without a
        /// comparison. Example: existing [10, 30] and new [20, 40]: 10 &lt; 20 advances, 30 is not
        /// below 20 so 20 is inserted before it, and 40 is left over and appended, giving [10, 20,
        /// 30, 40].
        /// </summary>
        private static void AddDocsFromList(List<ITreeItem> numberedCollection, List<ITreeItem> newCollection, WpDocTreeItem insertedDocument)
        {
            var i = 0;
            var j = 0;
            while (i < numberedCollection.Count && j < newCollection.Count)
            {
                var nextContainer = numberedCollection[i];
                var nextNew = newCollection[j];
                if (nextContainer == insertedDocument) // do not have to do anything, insert is already present
                {
                    i++;
                }
                else if (nextContainer.Position < nextNew.Position)
                {
                    i++;
                }
                else
                {
                    // After the insert the former item at i sits at i + 1, so advancing i compares
                    // it again against the next new item.
                    numberedCollection.Insert(i, newCollection[j]);
                    i++;
                    j++;
                }
            }

            // New items left once the existing list runs out rank after all of it and are appended
            // in their own order.
            while (j < newCollection.Count)
            {
                numberedCollection.Add(newCollection[j]);
                j++;
            }
        }

        /// <summary>
        /// Renumbers as 10, 20, 30 and so on only when the checked positions do not rise strictly
        /// from above zero. Children that are not WpDocTreeItem always take part in the check.
        /// </summary>
        private static void UpdatePositions(List<ITreeItem> rawChildren)
        {
            int lastPosition = 0;
            bool positionsValid = true;
            WpTree tree = null;

            for (int i = 0; i < rawChildren.Count; i++)
            {
                var child = rawChildren[i];
                var container = child as WpDocTreeItem;                

                // The tree comes from the first WpDocTreeItem in the list and is needed later to
                // read stored documents and the selection.
                if (tree == null && container != null)
                {
                    tree = container.Tree;
                }           
             
                if (container != null)
                {
                    // Items without a document, without a WpDefaultDocumentId, or that are user defined are
                    // left out of the increasing-order check. The first break in order stops the
                    // check.
                    if (container.Document == null)
                    {
                        continue;
                    }
                    var rootId = container.Document.WpDefaultDocumentId;
                    if (!rootId.HasValue || container.IsUserDefined)
                    {
                        continue;
                    }                    
                }

                // lastPosition starts at 0, so the first checked item needs a position of at least
                // 1; equal neighbours such as 10, 10 also fail.
                if (child.Position <= lastPosition || child.Position <= 0)
                {
                    positionsValid = false;
                    break;
                }
                lastPosition = child.Position;
            }

            if (positionsValid == false)
            {
                // When any assignment item is present, positions follow list order alone and
                // stored siblings are not merged: the i-th item gets (i + 1) * 10, written to its
                // assignment or its document. Example: three items get 10, 20, 30.
                if (rawChildren.OfType<WpDocAssignmentTreeItem>().Any())
                {
                    for (var i = 0; i < rawChildren.Count; i = i + 1)
                    {
                        var position = (i + 1) * 10;
                        var assignment = rawChildren[i] as WpDocAssignmentTreeItem;
                        if (assignment != null)
                        {
                            if (assignment.Assignment != null && assignment.Assignment.Position != position)
                            {
                                assignment.Assignment.Position = position;
                            }
                        }
                        else
                        {
                            var docTreeItem = rawChildren[i] as WpDocTreeItem;
                            if (docTreeItem != null && docTreeItem.Document != null && docTreeItem.Document.Position != position)
                            {
                                docTreeItem.Document.Position = position;
                            }
                        }
                    }
                    return;
                }

                var documents = new List<WpDocument>();
                // Collects every stored document under each parent found at this level. These are
                // the siblings that are not in the tree. Items without a document give no parent.
                var parentIds = rawChildren.OfType<WpDocTreeItem>().Select(item => item.Document).Where(doc => doc != null).Select(doc => doc.ParentWpDocumentId).Distinct().ToList();
                foreach (var parentId in parentIds)
                {
                    // Stored documents are appended parent after parent, in the order the parents
                    // first appear, each group sorted by position.
                    documents.AddRange(tree.Documents.Where(doc => doc.ParentWpDocumentId == parentId).OrderBy(doc => doc.Position));
                }

                // Documents of selected items are removed from the stored list, so MergeDocuments
                // places a selected item only where it stands in this list and not at its stored
                // spot.
                var selectedItems = tree.FindSelectedTreeItems<WpDocTreeItem>().ToList();
                selectedItems.ForEach(item => documents.RemoveAll(doc => doc.Id == item.Document?.Id));

                // Items without a document pass null here, and MergeDocuments skips them.
                var mergedDocuments = MergeDocuments(rawChildren.OfType<WpDocTreeItem>().Select(item => item.Document).ToList(), documents);
                for (var i = 0; i < mergedDocuments.Count; i++)
                {
                    var document = mergedDocuments[i];
                    // Both the stored copy found by Id and the merged document get the new
                    // position; when they are one object the second write changes nothing.
                    var treeDocument = tree.Documents.FirstOrDefault(doc => doc.Id == document.Id);
                    // Positions are spaced by ten from 10. Example: merged [P, A, X, Q, B] gets
                    // 10, 20, 30, 40, 50.
                    var position = (i + 1) * 10;
                    if (treeDocument != null)
                    {
                        if (treeDocument.Position != position)
                        {
                            // Flags the stored copy as changed only when its position actually
                            // moves (a new one stays new).
                            if (treeDocument.EntityState != GarlaLio.DataAccess.DataModels.Utils.EntityState.Added) treeDocument.EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.Modified;
                        }
                        treeDocument.Position = position;
                    }
                    if (document.Position != position)
                    {
                        document.Position = position;
                    }
                }
            }            
        }

        /// <summary>
        /// Merges this level's tree documents with the tree's stored sibling documents, in stored
        /// order. Tree documents without a WpDefaultDocumentId are dropped. Each tree document found in the
        /// stored list pulls every stored document before it into the result, just ahead of it.
        /// Tree documents not found there wait in pending until the next match. Example: tree [A,
        /// X, B] and stored [P, A, Q, B] give [P, A, X, Q, B].
        /// </summary>
        private static List<WpDocument> MergeDocuments(List<WpDocument> treeDocuments, List<WpDocument> documents)
        {
            var result = new List<WpDocument>();
            var pending = new List<WpDocument>();
            for (var i = 0; i < treeDocuments.Count; i++)
            {
                var treeDocument = treeDocuments[i];
                if (treeDocument == null)
                {
                    continue;
                }
                if (!treeDocument.WpDefaultDocumentId.HasValue)
                {
                    continue;
                }

                // The lookup is by Id, and documents holds only the stored entries not yet
                // consumed by an earlier match.
                var index = documents.FindIndex(doc => doc.Id == treeDocument.Id);
                if (index >= 0)
                {
                    var preceding = documents.GetRange(0, index);
                    // Stored documents skipped before the match enter pending by ascending
                    // DecimalPrecision. If some pending entry has a higher precision, each group
                    // is inserted after the last pending entry of lower precision; otherwise the
                    // group is appended. Example: pending [X] at precision 2 and a preceding Q at
                    // precision 1 give [Q, X]; with Q at precision 2 or 3 they give [X, Q].
                    var precisions = preceding.OrderBy(doc => doc.DecimalPrecision).Select(doc => doc.DecimalPrecision).Distinct().ToList();
                    foreach (var precision in precisions)
                    {
                        var samePrecision = preceding.Where(doc => doc.DecimalPrecision == precision).ToList();
                        var lastLowerIndex = pending.FindLastIndex(doc => doc.DecimalPrecision < precision);
                        var firstHigherIndex = pending.FindIndex(doc => doc.DecimalPrecision > precision);
                        if (firstHigherIndex < 0)
                        {
                            pending.AddRange(samePrecision);
                        }
                        else
                        {
                            pending.InsertRange(lastLowerIndex + 1, samePrecision);
                        }
                    }
                    pending.Add(treeDocument);
                    // Dropping the consumed prefix, match included, keeps later lookups from
                    // finding those documents again, so the next match pulls in only what lies
                    // between the two.
                    documents.RemoveRange(0, index + 1);
                    result.AddRange(pending);
                    pending.Clear();
                }
                else
                {
                    // A tree document missing from the stored list waits, so it lands just before
                    // the stored documents that precede the next match.
                    pending.Add(treeDocument);
                }
            }

            // Tree documents still pending come before the stored documents left after the last
            // match; the Id check keeps anything already in the result from appearing twice.
            pending.AddRange(documents.Where(doc => result.All(existing => existing.Id != doc.Id)));
            result.AddRange(pending);
            return result;
        }
        #region Properties and Methods

        public WpDocument Document
        {
            get { return _myDocument; }
        }

        public string Name
        {
            get { return _myDocument != null ? _myDocument.Name : null; }
            set
            {                
                // The change is ignored without a document, when the name is unchanged, or when
                // the value equals Title; while Title is null, this also rejects setting the name
                // to null.
                if (_myDocument != null && value != _myDocument.Name && value != Title)
                {
                    _myDocument.Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>The title shown for the item in place of its name; nothing sets it.</summary>
        public string Title { get; set; }

        public double? CurrentYearValue
        {
            get
            {
                return _myDocument != null ? _myDocument.CurrentYearValue : null;
            }
        }

        public virtual bool IsDirty
        {
            get
            {
                // A document counts as dirty when its current-year value is non-zero, with null
                // read as zero. Otherwise the check recurses through persistent children, so any
                // dirty descendant marks this item dirty.
                bool isDirty = false;
                if (_myDocument != null)
                {
                    isDirty = _myDocument.CurrentYearValue.GetValueOrDefault() != 0;
                }
                if (!isDirty)
                {
                    isDirty = Children.
                                                OfType<IPersistentViewModel>().
                                                Any(persistentViewModel => persistentViewModel.IsDirty);
                }
                return isDirty;
            }
        }
        
        public bool IsUserDefined
        {
            get
            {
                if (_myDocument != null)
                {
                    // True only when WpDefaultDocumentId equals the user-defined constant; a
                    // missing document or id gives false.
                    var root = _myDocument.WpDefaultDocumentId;
                    var userDefinedRoot = Interface.Constants.WpDefaultDocumentGuid.UserDefined;
                    if (root != null)
                    {
                        return root.Value == userDefinedRoot;
                    }
                }
                return false;
            }
        }

        public override int Position
        {
            get
            {
                int position;
                if (_myDocument != null)
                {
                    position = _myDocument.Position;
                }
                else
                {
                    position = base.Position;
                }
                return position;
            }

            set
            {
                // The setter writes to the document directly. After a real change it notifies the
                // parent chain, not this item, since a reordering changes the sums above.
                if (value != _myDocument.Position)
                {
                    _myDocument.Position = value;
                    OnPropertyChanged(nameof(Position));
                    if (this.Parent != null)
                    {
                        this.Parent.ResetTotalsOfFixedSumMatrixAncestors();
                    }
                }
            }
        }

        /// <summary>
        /// A document item always reports -1.
        /// </summary>
        public int Number => -1;

        
        public decimal? FixedSum
        {
            set
            {
                // The comparison uses _fixedSum rather than the document's value, so a value
                // already on the document but not yet mirrored in _fixedSum is still written and
                // announced.
                if (_fixedSum == value)
                {
                    return;
                }
                _fixedSum = value;
                if (_myDocument != null)
                {
                    _myDocument.FixedSum = value;
                }
                OnPropertyChanged(nameof(FixedSum));
                // Unlike the Position setter, a fixed-sum change starts the total refresh at this
                // item itself.
                ResetTotalsOfFixedSumMatrixAncestors();               
            }
            get
            {
                // Whenever a document exists, its value takes precedence over _fixedSum.
                if (_myDocument != null)
                {
                    return _myDocument.FixedSum;
                }
                return _fixedSum;
            }
        }



        /// <summary>
        /// Tells this item and each item above it that its total changed (a fixed sum or a position
        /// changed below it).
        /// </summary>
        public void ResetTotalsOfFixedSumMatrixAncestors()
        {
            // Walks from this item up through Parent to the root, raising both total names at each
            // level; three levels give six notifications.
            for (WpDocTreeItem item = this; item != null; item = item.Parent)
            {
                item.OnPropertyChanged("TotalAccountValue");
                item.OnPropertyChanged("DisplayTotalAccountValue");
            }
        }

        /// <summary>Tells the view that this item's children changed (an account below it moved).</summary>
        public void RefreshHasChildren()
        {
            OnPropertyChanged("HasChildren");
        }

        /// <summary>
        /// Hash and equality both come from the document, so items wrapping equal documents match
        /// each other; without a document the hash is the constant 945.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 945;
            if (_myDocument != null)
            {
                hashCode = hashCode * _myDocument.GetHashCode();
            }
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            // Since obj is typed as object, this compares references.
            if (this == obj)
            {
                return true;
            }
            var otherContainer = obj as WpDocTreeItem;
            if (otherContainer != null)
            {
                return Document.Equals(otherContainer.Document);
            }
            return false;
        }

        /// <summary>
        /// Renumbering runs only when the first element of the changed collection is a WpTree, that
        /// tree does not allow empty positions, and its type is none of the four document-tree
        /// types checked below.
        /// </summary>
        public static void UpdateDocPositions(object sender, NotifyCollectionChangedEventArgs e)
        {
            var collection = sender as TreeChildrenCollection<ITreeItem>;
            var tree = collection.FirstOrDefault() as WpTree;
            var item = collection.LastOrDefault() as WpDocTreeItem;            
            if (collection != null && tree != null)
            {
                if (!tree.MayHaveEmptyPosition)
                {
                    if (tree.Type != WpTree.WpTreeTypeEnum.FullDocTree 
                        && tree.Type != WpTree.WpTreeTypeEnum.DocTree
                        && tree.Type != WpTree.WpTreeTypeEnum.DocTreeWithSums 
                        && tree.Type != WpTree.WpTreeTypeEnum.Sums)
                    {
                        if (e == null || e.Action == NotifyCollectionChangedAction.Reset)
                        {
                            // Works on a copy, so renumbering only rewrites positions and never
                            // reorders or adds to the real child collection.
                            var collectionCopy = collection.ToList();
                            if (collectionCopy.Count > 0)
                            {
                                UpdatePositions(collectionCopy.ToList());
                            }
                        }
                        else
                        {                            
                            if (e.NewItems != null && e.NewItems.Count > 0)
                            {
                                // Only the first new item decides the path; it is stepped over
                                // during the linked-tree merge because it is already in the copy.
                                var insertedDocument = e.NewItems[0] as WpDocTreeItem;
                                if (insertedDocument != null)
                                {
                                    var collectionCopy = collection.ToList();
                                    // When the copy holds root-level items, the roots of linked
                                    // trees are merged in first, so positions are assigned across
                                    // those trees rather than within this collection alone.
                                    AddWpDocumentsFromLinkedTrees(tree, collectionCopy, insertedDocument);
                                    UpdatePositions(collectionCopy.ToList());
                                }
                                else if (e.NewItems[0] is WpDocAssignmentTreeItem && e.Action == NotifyCollectionChangedAction.Add)
                                {
                                    var collectionCopy = collection.ToList();
                                    UpdatePositions(collectionCopy.ToList());
                                }

                                // After any addition, the collection's last child, if it is a
                                // document item, refreshes totals for itself and its ancestors.
                                if (item != null)
                                {
                                    item.ResetTotalsOfFixedSumMatrixAncestors();
                                }
                            }
                            else if (e.OldItems != null && e.OldItems.Count > 0)
                            {
                                // On removal only a removed assignment counts; its former parent
                                // refreshes totals from itself upward.
                                var removedAssignment = e.OldItems[0] as WpDocAssignmentTreeItem;
                                if (removedAssignment != null && removedAssignment.Parent != null)
                                {
                                    removedAssignment.Parent.ResetTotalsOfFixedSumMatrixAncestors();
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
