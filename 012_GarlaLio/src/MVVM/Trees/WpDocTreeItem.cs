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
        private readonly WpDocument _myDocument;        
        private bool _isValid;
        private decimal? _fixedSum;
 
        #endregion

        #region Constructors
        public WpDocTreeItem(WpTree tree, WpDocTreeItem parent, WpDocument document) : base(tree, parent)
        {
            _isValid = false;            
            _myDocument = document;                        
            if(document != null)
            {                   
                if (document.Value.HasValue)
                {                    
                    // Setting this through the property writes the value back to the document and
                    // resets ancestor totals while the node is being built.
                    FixedSum = document.Value;
                }
            }
            // Every change to the children may renumber positions. See UpdateDocPositions.
            TreeChildrenCollection.CollectionChanged += UpdateDocPositions;
        }
        #endregion

        protected virtual void OnResetIsFinishedAndApproved(System.EventArgs e)
        {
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
        /// Flattens numbering. An item with hidden numbering is replaced by its document children,
        /// so they are numbered at its level. Null entries are dropped.
        /// </summary>
        public static List<ITreeItem> GetNumberedTreeItems(IList<ITreeItem> rawCollection)
        {
            var newCollection = new List<ITreeItem>();
            for (int i = 0; i < rawCollection.Count; i++)
            {
                ITreeItem item = rawCollection[i];                
                WpDocTreeItem docTreeItem = null;
                if (item != null)
                {
                    docTreeItem = item as WpDocTreeItem;
                }

                if (docTreeItem != null)
                {
                    if (docTreeItem.IsHideNumbering)
                    {
                        var children = docTreeItem.TreeChildrenCollection.OfType<WpDocTreeItem>().ToList();
                        newCollection.AddRange(children);
                    }
                    else
                    {
                        // A child of a hidden-numbering item ends the scan early. It returns its
                        // grandparent's children, or the tree's root children, because numbering
                        // then applies one level up.
                        if (docTreeItem.Parent != null && docTreeItem.Parent.IsHideNumbering)
                        {
                            var parentDoc = docTreeItem.Parent.Parent;
                            if (parentDoc == null)
                            {
                                return docTreeItem.Tree.TreeChildrenCollection.ToList();
                            }
                            return parentDoc.TreeChildrenCollection.ToList();
                        }                       
                        newCollection.Add(docTreeItem);
                    }                                                                                
                }
                else if(item != null)
                {
                    newCollection.Add(item);
                }
            }
            return newCollection;
        }

        /// <summary>
        /// Only root-level collections, meaning those with an item that has no Parent, are
        /// extended. Every tree below through Child and every tree above through Parent is walked,
        /// so numbering stays continuous across linked trees.
        /// </summary>
        public static void AddWpDocumentsFromLinkedTrees(ITree tree, List<ITreeItem> numberedCollection, WpDocTreeItem insertedDocument)
        {
            WpTree matrixTree = tree as WpTree;
            if (matrixTree != null)
            {
                if (numberedCollection != null)
                {
                    if (numberedCollection.Any(d => d.Parent == null))
                    {
                        WpTree subTree = matrixTree.Child;
                        WpTree supTree = matrixTree.Parent;
                        while (subTree != null)
                        {
                            var newCollection = subTree.RawTreeChildrenCollection.ToList();
                            AddDocsFromList(numberedCollection, newCollection,insertedDocument);
                            subTree = subTree.Child;
                        }

                        while (supTree != null)
                        {
                            var newCollection = supTree.RawTreeChildrenCollection.ToList();
                            AddDocsFromList(numberedCollection, newCollection,insertedDocument);
                            supTree = supTree.Parent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges one linked tree's root items into numberedCollection, using the same approach as
        /// merging two lists sorted by Position. Each new item is placed in front of the first
        /// existing item whose Position is not lower. Whatever is left is appended at the end.
        /// Example: existing positions [10, 30] and new [20] give [10, 20, 30].
        /// </summary>
        private static void AddDocsFromList(List<ITreeItem> numberedCollection, List<ITreeItem> newCollection, WpDocTreeItem insertedDocument)
        {
            var i = 0;
            var j = 0;
            while (i < numberedCollection.Count && j < newCollection.Count)
            {
                var nextContainer = numberedCollection[i];
                var nextNew = newCollection[j];
                // The inserted document is stepped over and never compared, so that new items are
                // ordered against the other items and not against the position it carries.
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
                    numberedCollection.Insert(i, newCollection[j]);
                    i++;
                    j++;
                }
            }

            while (j < newCollection.Count)
            {
                numberedCollection.Add(newCollection[j]);
                j++;
            }
        }

        /// <summary>
        /// Leaves positions alone while they strictly increase and stay above zero. Otherwise it
        /// renumbers the whole level in steps of 10, giving 10, 20, 30 and so on.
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

                if (tree == null && container != null)
                {
                    tree = container.Tree;
                }           
             
                if (container != null)
                {
                    // Items without a document, without a RootID, or that are user defined are
                    // left out of the increasing-order check. The first break in order stops the
                    // check.
                    if (container.Document == null)
                    {
                        continue;
                    }
                    var rootId = container.Document.RootID;
                    if (!rootId.HasValue || container.IsUserDefined)
                    {
                        continue;
                    }                    
                }

                if (child.Position <= lastPosition || child.Position <= 0)
                {
                    positionsValid = false;
                    break;
                }
                lastPosition = child.Position;
            }

            if (positionsValid == false)
            {
                // A level that holds assignments is renumbered by its list index alone:
                // assignments through Assignment.Position and documents through Document.Position.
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
                // the siblings that are not in the tree.
                var parentIds = rawChildren.OfType<WpDocTreeItem>().Select(item => item.Document).Select(doc => doc.ParentID).Distinct().ToList();
                foreach (var parentId in parentIds)
                {
                    documents.AddRange(tree.Documents.Where(doc => doc.ParentID == parentId).OrderBy(doc => doc.Position));
                }

                var selectedItems = tree.FindSelectedTreeItems<WpDocTreeItem>().ToList();
                // Selected items are taken out of the stored list, so that they keep their tree
                // order during the merge and are not placed twice.
                selectedItems.ForEach(item => documents.RemoveAll(doc => doc.ID == item.Document.ID));

                var mergedDocuments = MergeDocuments(rawChildren.OfType<WpDocTreeItem>().Select(item => item.Document).ToList(), documents);
                for (var i = 0; i < mergedDocuments.Count; i++)
                {
                    var document = mergedDocuments[i];
                    var treeDocument = tree.Documents.FirstOrDefault(doc => doc.ID == document.ID);
                    var position = (i + 1) * 10;
                    if (treeDocument != null)
                    {
                        if (treeDocument.Position != position)
                        {
                            // Flags the stored copy as changed only when its position actually
                            // moves.
                            treeDocument.IsChanged = true;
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
        /// order. Tree documents without a RootID are dropped. Each tree document found in the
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
                if (!treeDocument.RootID.HasValue)
                {
                    continue;
                }

                // Only the part of the stored list that has not yet been consumed is searched,
                // because every match removes everything up to and including itself.
                var index = documents.FindIndex(doc => doc.ID == treeDocument.ID);
                if (index >= 0)
                {
                    var preceding = documents.GetRange(0, index);
                    // Stored documents that come before the match are grouped by DecimalPrecision,
                    // lowest first. Each group is then placed into pending next to the entries of
                    // lower precision, so pending stays ordered by precision.
                    var precisions = preceding.OrderBy(doc => doc.DecimalPrecision).Select(doc => doc.DecimalPrecision).Distinct().ToList();
                    foreach (var precision in precisions)
                    {
                        var samePrecision = preceding.Where(doc => doc.DecimalPrecision == precision).ToList();
                        var lastLowerIndex = pending.FindLastIndex(doc => doc.DecimalPrecision < precision);
                        var firstHigherIndex = pending.FindIndex(doc => doc.DecimalPrecision > precision);
                        // If pending holds nothing of higher precision, the group goes at the end.
                        // Otherwise it goes right after the last lower-precision entry, which is
                        // index 0 when there is none, because FindLastIndex returns -1.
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
                    // The matched document and everything before it are consumed, so later matches
                    // see only the documents after it.
                    documents.RemoveRange(0, index + 1);
                    result.AddRange(pending);
                    pending.Clear();
                }
                else
                {
                    pending.Add(treeDocument);
                }
            }

            // Stored documents never matched are added last, and IDs already in the result are
            // skipped so none appears twice.
            pending.AddRange(documents.Where(doc => result.All(existing => existing.ID != doc.ID)));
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
                // The name is not written when it equals Title, so a displayed title is never
                // stored as the document name.
                if (_myDocument != null && value != _myDocument.Name && value != Title)
                {
                    _myDocument.Name = value;
                    OnInformTreeItemChanged();
                }
            }
        }

        public double? CurrentYearValue
        {
            get
            {
                return _myDocument != null ? _myDocument.Total : null;
            }
        }

        public string TreeSpecificName
        {
            set
            {
                SetTreeSpecificName(value);
            }
        }

        public virtual bool IsDirty
        {
            get
            {
                bool isDirty = false;
                if (_myDocument != null)
                {
                    // A nonzero total of its own makes the node dirty. Otherwise any persistent
                    // child that is dirty does.
                    isDirty = _myDocument.Total != 0;
                }
                if (!isDirty)
                {
                    isDirty = TreeChildrenCollection.
                                                OfType<IPersistentViewModel>().
                                                Any(persistentViewModel => persistentViewModel.IsDirty);
                }
                return isDirty;
            }
        }
        
        public bool IsPreHeader
        {
            get 
            { 
                return Tree != null && Tree.IsReferencedBy(_myDocument); 
            }
        }

        public bool IsNewDocument
        {
            get
            {
                if (_myDocument != null)
                {
                    return _myDocument.RootID == Interface.Constants.WpDefaultDocumentGuid.New;
                }
                return false;
            }
        }

        public bool IsEmptyNewDocument
        {
            get
            {
                return IsNewDocument && String.IsNullOrWhiteSpace(_myDocument.Name);
            }
        }

        public bool IsUserDefined
        {
            get
            {
                if (_myDocument != null)
                {
                    var root = _myDocument.RootID;
                    var userDefinedRoot = Interface.Constants.WpDefaultDocumentGuid.UserDefined;
                    if (root != null)
                    {
                        return root.Value == userDefinedRoot;
                    }
                }
                return false;
            }
        }

        public bool IsDocLeaf
        {
            // Account sources do not count as children here. A node whose only children are
            // account sources is still a leaf.
            get { return (TreeChildrenCollection.Any(doc => doc.GetType() != typeof(WpAccountSourceTreeItem)) == false); }
        }

        public bool IsShownInMenu
        {
            get
            {
                if (_myDocument != null)
                {
                    if (_myDocument.DisplayInMenu)
                    {
                        return MyAuthentication.IsShown(_myDocument.Rule);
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

            // A position change refreshes the totals of the parent's fixed-sum ancestors.
            set
            {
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

        public int Number => -1;

        public bool HasBlockChildren
        {
            get
            {
                if (TreeChildrenCollection != null)
                {
                    return TreeChildrenCollection.OfType<WpDocTreeItem>().Any(wpDoc => wpDoc.Document.IsTreeBlockMatrix);
                }
                return false;
            }
        }

        public bool HasChangeChildren
        {
            get
            {
                if (TreeChildrenCollection != null)
                {
                    return TreeChildrenCollection.OfType<WpDocTreeItem>().Any(wpDoc => wpDoc.Document.IsChangeMatrix);
                }
                return false;
            }
        }

        public bool HasAccountChildren
        {
            get
            {
                if (TreeChildrenCollection != null)
                {
                    return TreeChildrenCollection.OfType<WpDocAssignmentTreeItem>().Any();
                }
                return false;
            }
        }

        public bool HasVirtualChildren
        {
            get
            {
                return IsHideNumbering || HasChildren;
            }
        }

        /// <summary>
        /// Level 1 is the default. A node is bold only if it is not a sum, block or change matrix,
        /// and only when its Level matches the header level or it is a tree category.
        /// </summary>
        public bool IsBold
        {
            get
            {
                int level = 1;
                 if (Tag == Tree.Header)
                {
                    level = 0;
                }
                else if (Tag == Tree.MainHeader || Tag == Tree.BottomHeader)
                {
                    level = 1;
                }
                if (!IsSumMatrix && !IsTreeBlockMatrix && !IsChangeMatrix)
                {
                    return level == Level || IsTreeCategory;
                }
                return false;
            }
        }

        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                if (value != _isValid)
                {
                    _isValid = value;
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        public bool HasChildren
        {
            get { return TreeChildrenCollection != null && TreeChildrenCollection.Any();}
        }

        /// <summary>
        /// Hidden-numbering nodes keep their stored position.
        /// </summary>
        public void SetRealPosition(int position)
        {
            if (this.IsHideNumbering == false)
            {
                _myDocument.Position = position;
            }
        }

        /// <summary>
        /// A fixed sum overrides the computed total. Otherwise the total adds up included sums,
        /// child documents with visible numbering, assignment values and any values that are set.
        /// Hidden-numbering children are left out.
        /// </summary>
        public double TotalAccountValue
        {
            get
            {
                if (FixedSum.HasValue)
                {
                    return (double)FixedSum.Value;
                }
                double total = 0;
                foreach (var sum in TreeChildrenCollection.OfType<WpSumTreeItem>().Where(mySum => mySum.IsIncluded))                               
                {                    
                    total += sum.TotalAccountValue;
                }

                foreach (var doc in TreeChildrenCollection.OfType<WpDocTreeItem>().Where(myDoc => myDoc.IsHideNumbering == false))
                {
                    total += doc.TotalAccountValue;
                }

                foreach (var vert in TreeChildrenCollection.OfType<WpDocAssignmentTreeItem>())
                {
                    total += vert.AssignmentValue;
                }

                foreach (var otherValue in TreeChildrenCollection.OfType<WpDocValTreeItem>().Where(d => d.Value.HasValue))
                {
                    total += otherValue.Value.Value;
                }

                // A change matrix counts only in its own direction. An increase with a negative
                // total, or a decrease with a total of zero or more, shows 0. Example: a decrease
                // totalling 0 shows 0, and one totalling -5 shows -5.
                if (_myDocument != null && _myDocument.IsChangeMatrix)
                {
                    if ((_myDocument.IsIncrease && total < 0) || (!_myDocument.IsIncrease && total >= 0))
                    {
                        return 0;
                    }
                }                                          
                return total;
            }
        }

        
        /// <summary>
        /// Reads come from the document when there is one, so the local field only matters for a
        /// node without a document. The setter writes to both and then refreshes the totals of
        /// fixed-sum ancestors.
        /// </summary>
        public decimal? FixedSum
        {
            set
            {
                if (_fixedSum == value)
                {
                    return;
                }
                _fixedSum = value;
                if (_myDocument != null)
                {
                    _myDocument.Value = value;
                }
                OnPropertyChanged(nameof(FixedSum));
                ResetTotalsOfFixedSumMatrixAncestors();               
            }
            get
            {
                if (_myDocument != null)
                {
                    return _myDocument.Value;
                }
                return _fixedSum;
            }
        }

        public bool HasFixedSum
        {
            get
            {
                if (_myDocument != null)
                {
                    return _myDocument.Rule;
                }
                return false;
            }
        }

        public string DisplayTotalAccountValue
        {
            get
            {
                if (_myDocument != null)
                {
                    if (_myDocument.IsSumMatrix)
                    {
                        // Sum matrices with a precision from 0 to 6 show no total text.
                        if (_myDocument.DecimalPrecision >= 0 && _myDocument.DecimalPrecision <= 6)
                        {
                            return null;
                        }
                    }
                }
                // The total is shown with no decimals and the currency symbol of the current
                // region.
                return String.Format("{0} {1}", String.Format("{0:N0}", TotalAccountValue), RegionInfo.CurrentRegion.CurrencySymbol);
            }
        }

        /// <summary>
        /// Totals are refreshed from the parent document, because this node's total feeds into it.
        /// </summary>
        public void OnTotalChanged()
        {
            this.OnPropertyChanged("TotalAccountValue");
            this.OnPropertyChanged("DisplayTotalAccountValue");
            var parentDocTreeItem = this.Parent as WpDocTreeItem;
            parentDocTreeItem?.ResetTotalsOfFixedSumMatrixAncestors();
        }

        public void OnNameChanged()
        {
            this.OnPropertyChanged("Name");
            this.OnPropertyChanged("IsBold");
            this.RaiseTitleChanged(EventArgs.Empty);
        }



        /// <summary>
        /// Equality and hashing follow the wrapped document, so two nodes that hold equal documents
        /// count as equal.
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

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("WpDocTreeItem: ");
            sb.Append(Position);

            if (IsNewDocument)
            {
                sb.Append(" - " + "Empty New Document");
            }
            else if (this.Document == null)
            {
                sb.Append(" - " + "No Document Present");
            }
            else
            {
                sb.Append(" - " + "Document Name ");
                sb.Append(this.Document.ID);
            }
            sb.Append(" - " + $"Level {Level} Position {Position} Children {TreeChildrenCollection.Any()} - ");
            return sb.ToString();
        }

        /// <summary>
        /// Runs when a child collection changes, and only on trees that may not have empty
        /// positions and whose type is not one of the four document or sum tree types.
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
                        // A Reset, or a direct call without event args, renumbers the level as it
                        // stands, without looking at linked trees.
                        if (e == null || e.Action == NotifyCollectionChangedAction.Reset)
                        {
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
                                // Only the first new item is inspected. A document insert brings
                                // in siblings from linked trees before renumbering. An assignment
                                // is renumbered only on Add.
                                var insertedDocument = e.NewItems[0] as WpDocTreeItem;
                                if (insertedDocument != null)
                                {
                                    var collectionCopy = collection.ToList();
                                    AddWpDocumentsFromLinkedTrees(tree, collectionCopy, insertedDocument);
                                    UpdatePositions(collectionCopy.ToList());
                                }
                                else if (e.NewItems[0] is WpDocAssignmentTreeItem && e.Action == NotifyCollectionChangedAction.Add)
                                {
                                    var collectionCopy = collection.ToList();
                                    UpdatePositions(collectionCopy.ToList());
                                }

                                // Totals are refreshed starting from the last child in the
                                // collection, not from the inserted item.
                                if (item != null)
                                {
                                    item.ResetTotalsOfFixedSumMatrixAncestors();
                                }
                            }
                            else if (e.OldItems != null && e.OldItems.Count > 0)
                            {
                                // A removed assignment refreshes totals from its former parent,
                                // because its value no longer counts there.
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
