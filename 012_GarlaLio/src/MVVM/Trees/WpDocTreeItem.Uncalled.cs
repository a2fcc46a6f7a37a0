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
    public partial class WpDocTreeItem
    {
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

        public string TreeSpecificName
        {
            set
            {
                SetTreeSpecificName(value);
            }
        }

        public bool IsPreHeader
        {
            get 
            { 
                return Tree != null && Tree.IsReferencedBy(_myDocument); 
            }
        }

        public bool IsEmptyNewDocument
        {
            get
            {
                return IsNewDocument && String.IsNullOrWhiteSpace(_myDocument.Name);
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
    }
}
