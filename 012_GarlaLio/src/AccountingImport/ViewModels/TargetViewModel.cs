/*
 * Wraps one target node of an account tree: a TargetItem with its WpDocument, the repository, and
 * the tree kind it belongs to. Children load lazily. LoadChildren adds child target nodes whose
 * ParentId matches this node's id, then the accounts assigned to this node's ID, ordered by their
 * stored Position. AddChild keeps the repository's account-to-document assignments in step with
 * the tree, and every change to Children writes each item's list index back into its assignments.
 * Total is summed recursively, and OnTotalChanged passes the notification up through target
 * ancestors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GarlaLio.AccountingImport.Entity;
using GarlaLio.Commands;
using GarlaLio.Extensions;
using GarlaLio.Models;

namespace GarlaLio.AccountingImport.ViewModels {
    public class TargetViewModel : TreeViewItemViewModel {
        private readonly TargetItem _item;
        private readonly Repository _repo;
        private readonly TreeToGetElements _tree;

        private DelegateCommand _editCommand;

        /// <summary>
        /// Decided from the root id of this node's tree, not from the node's own id. The tree
        /// counts as virtual when the text of that root Guid starts with "00000".
        /// </summary>
        public bool IsVirtualTree {
            get {
                Guid rootId = GetRootIdFromTreeToGetElements(_tree);
                return rootId.ToString().StartsWith("00000");
            }
        }
        /// <summary>
        /// Leaf targets accept drops; in the DavonVermerke tree every target does.
        /// </summary>
        public bool IsDropTarget {
            get { return IsTargetLeaf || _tree == TreeToGetElements.DavonVermerke; }
        }
        /// <summary>
        /// Pasting requires a leaf that is outside both the DavonVermerke tree and any virtual
        /// tree.
        /// </summary>
        public bool IsPasteTarget {
            get { return IsTargetLeaf && _tree != TreeToGetElements.DavonVermerke && !IsVirtualTree; }
        }

        /// <summary>
        /// Maps each tree kind to its fixed root id and throws ArgumentOutOfRangeException for any
        /// other value. The root constructor and IsVirtualTree both depend on it.
        /// </summary>
        public static Guid GetRootIdFromTreeToGetElements(TreeToGetElements type) {
            Guid val;
            switch (type) {
                case TreeToGetElements.BilanzAktiv:
                    val = TreeRootId.BilanzAktivRootId; break;
                case TreeToGetElements.BilanzPassiv:
                    val = TreeRootId.BilanzPassivRootId; break;
                case TreeToGetElements.GuV:
                    val = TreeRootId.GuVRootId; break;
                case TreeToGetElements.Debitor:
                    val = TreeRootId.DebitorenRootId; break;
                case TreeToGetElements.Kreditor:
                    val = TreeRootId.KreditorenRootId; break;
                case TreeToGetElements.NotAssigned:
                    val = TreeRootId.NotAssignedRootId; break;
                case TreeToGetElements.DavonVermerke:
                    val = TreeRootId.DavonVermerkeRootId; break;
                case TreeToGetElements.VirtualSum:
                    val = TreeRootId.VirtualSumId; break;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
            return val;
        }

        public TargetViewModel(TargetItem item, Repository repo, TreeViewItemViewModel parent, TreeToGetElements treeIndex)
            : base(parent, true) {
            _repo = repo;
            _item = item;
            _tree = treeIndex;
            // Every insert, remove or move in Children rewrites the stored positions of this
            // target's assignments. The base constructor adds the placeholder before this
            // subscription exists, so that insert does not trigger it.
            Children.CollectionChanged += (sender, e) => this.KeepPositionInTargetToImportAssigment();
        }

        /// <summary>
        /// Root-node constructor: builds a TargetItem whose id is the tree's root id and loads the
        /// children at once instead of waiting for expansion.
        /// </summary>
        public TargetViewModel(Repository repo, TreeViewItemViewModel parent, TreeToGetElements treeIndex)
            : this(new TargetItem { Id = GetRootIdFromTreeToGetElements(treeIndex), ParentId = Guid.Empty }, repo, parent, treeIndex) {
            ForceLoadChildren();
        }

        public string Name {
            get { return _item.Name; }
            set {
                if (value != _item.Name) {
                    _item.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        public string Description {
            get {
                return _item.Description;
            }
            set {
                if (value != _item.Description) {
                    _item.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        public int Position {
            get {
                return _item.Position;
            }
            set {
                if (value != _item.Position) {
                    _item.Position = value;
                    OnPropertyChanged("Position");
                }
            }
        }
        public Guid ID {
            get { return _item.Id; }
            set {
                if (value != _item.Id) {
                    _item.Id = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        /// <summary>
        /// Children are loaded first. Otherwise an unexpanded node holding only the placeholder,
        /// which is not a TargetViewModel, would count as a leaf.
        /// </summary>
        public bool IsTargetLeaf {
            get {
                ForceLoadChildren();
                return Children.Count(item => item is TargetViewModel) == 0;
            }
        }

        /// <summary>
        /// Sums item values plus nested target totals; other child types add nothing. Children are
        /// loaded first so an unexpanded node reports its real total.
        /// </summary>
        public double Total {
            get {
                if (HasDummyChild) {
                    ForceLoadChildren();
                }

                double total = 0;
                foreach (TreeViewItemViewModel element in Children) {
                    if (element is ItemViewModel) {
                        total += (element as ItemViewModel).Value;
                    } else if (element is TargetViewModel) {
                        total += (element as TargetViewModel).Total;
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Creates a WpDocument under this node's document and appends a child target for it.
        /// Children are added with Children.Add, not AddChild, so no position sorting happens here.
        /// Setting IsExpanded on the new target starts its lazy load.
        /// </summary>
        public void AddItem(string defaultName = "Neue Position") {
            // get info from parent
            WpDocument rootInfo = GetInnerWpDocument();

            // create new WpDocument
            WpDocument newItem = _repo.CreateWpDocument(rootInfo, rootInfo.MappingOrDefault);
            newItem.Name = defaultName;

            if (HasDummyChild) {
                ForceLoadChildren();
            }

            // The new position is 99 above the last child target's document position (100 gives
            // 199), or 100 when there is no child target.
            TargetViewModel lastTarget = Children.LastOrDefault(c => c is TargetViewModel) as TargetViewModel;
            if (lastTarget != null) {
                WpDocument lastItem = lastTarget.GetInnerWpDocument();
                newItem.Position = 99 + lastItem.Position;
            } else {
                newItem.Position = 100;
            }

            // create wrapper
            TargetItem newEntity = new TargetItem { ParentId = rootInfo.Id, WpDocument = newItem };
            TargetViewModel newTarget = new TargetViewModel(newEntity, _repo, this, _tree);
            newTarget.IsExpanded = true;
            Children.Add(newTarget);
        }

        /// <summary>
        /// Adds a category with one default position created through AddItem. With no child target
        /// present, the document is created under this node's document at position 100. Otherwise
        /// it is created under the repository parent of the last child target's document, 99 above
        /// that document's position. Example: last at 199 gives 298.
        /// </summary>
        public void AddCategory(string defaultName = "Neue Hauptposition") {
            WpDocument parentItem = null;
            WpDocument newItem = null;
            TreeViewItemViewModel lastTarget = Children.LastOrDefault(c => c is TargetViewModel);
            if (lastTarget == null) {
                parentItem = GetInnerWpDocument();
                newItem = _repo.CreateWpDocument(GetInnerWpDocument(), GetInnerWpDocument().Mapping);
                newItem.Position = 100;
            } else {
                WpDocument rootInfo = (lastTarget as TargetViewModel).GetInnerWpDocument();

                // create new WpDocument

                parentItem = _repo.GetParent(rootInfo);
                newItem = _repo.CreateWpDocument(parentItem, rootInfo.MappingOrDefault);
                newItem.Position = 99 + rootInfo.Position;
            }

            newItem.Name = defaultName;

            // create new Entity
            TargetItem newEntity = new TargetItem { ParentId = parentItem.Id, WpDocument = newItem };
            TargetViewModel newTarget = new TargetViewModel(newEntity, _repo, this, _tree);
            newTarget.IsExpanded = true;
            newTarget.AddItem("Neue Position");
            Children.Add(newTarget);
        }

        /// <summary>
        /// Created on first access with an empty action, so executing it changes nothing.
        /// </summary>
        public DelegateCommand EditCommand {
            get {
                if (_editCommand == null) {
                    _editCommand = new DelegateCommand(() => { });
                }
                return _editCommand;
            }
        }

        /// <summary>
        /// For an item, first removes the account's assignments to other documents. When this
        /// node's document has Mapping 7, only assignments returned by GetAssignmentsFor(7) are
        /// removed; otherwise only those outside that set. A move therefore leaves untouched the
        /// assignments of the other group.
        /// </summary>
        public void AddChild(TreeViewItemViewModel child, int? index = null) {
            if (child is ItemViewModel) {
                ItemViewModel itemChild = child as ItemViewModel;

                // remove other associations
                List<AccountToWpDocumentAssignment> assignments = _repo.AccountToWpDocumentAssignments.
                    Where(t => ((t.AccountId == itemChild.ID && t.AccountId != Guid.Empty) || t.Account == itemChild.Account) &&
                        t.WpDocumentId != ID).ToList();

                // save assignments for wpdocs with the Vermerk root mapping, because these
                // associations can only be declared once
                List<AccountToWpDocumentAssignment> assignmentsWithSpecialMapping =
                    _repo.GetAssignmentsFor(7);

                if (GetInnerWpDocument().Mapping == 7) {
                    assignments = assignments.Intersect(assignmentsWithSpecialMapping).ToList();
                } else {
                    assignments = assignments.Except(assignmentsWithSpecialMapping).ToList();
                }

                foreach (AccountToWpDocumentAssignment accAssig in assignments) {
                    _repo.AccountToWpDocumentAssignments.Remove(accAssig);
                }

                // Virtual trees store no assignment; there the item is only placed in the list.
                if (!IsVirtualTree) {
                    // add new association if not already exists
                    AccountToWpDocumentAssignment cur = _repo.AccountToWpDocumentAssignments.FirstOrDefault(
                            t => ((t.AccountId == itemChild.Account.Id && t.AccountId != Guid.Empty) ||
                                t.Account == itemChild.Account) && t.WpDocumentId == ID);
                    if (cur == null) {
                        _repo.AccountToWpDocumentAssignments.Add(new AccountToWpDocumentAssignment {
                            AccountId = itemChild.Account.Id,
                            WpDocumentId = ID
                        });
                    }
                }

                // insert or add child to observable collection
                if (index.HasValue && index < Children.Count) {
                    // An index at or past the end falls back to appending. Example: index 5 with 3
                    // children appends.
                    Children.Insert((int)index, child);
                } else {
                    Children.Add(child);
                }
            } else if (child is TargetViewModel) {
                if (index.HasValue && index < Children.Count) {
                    Children.Insert((int)index, child);
                } else {
                    // Without an index, the target is placed through AddKeepingSorted. The
                    // comparer returns 1 when its second argument is an ItemViewModel and
                    // otherwise compares the Position of both targets.
                    Children.AddKeepingSorted(child, (c, item) => {
                        if (item is ItemViewModel) {
                            return 1;
                        }
                        return (c as TargetViewModel).Position.CompareTo((item as TargetViewModel).Position);
                    });
                }
            }

            // Parent is set after insertion; the Total refresh then climbs through every target
            // ancestor.
            child.Parent = this;
            OnTotalChanged();
        }

        /// <summary>
        /// Runs on each Children change. It stores each item's current list index as Position on
        /// its assignments to this document, which LoadChildren uses to restore the order. Indices
        /// include target children. Example: an item after two targets gets 2.
        /// </summary>
        public void KeepPositionInTargetToImportAssigment() {
            foreach (var element in Children) {
                if (element is ItemViewModel) {
                    // get association entity
                    var list = _repo.AccountToWpDocumentAssignments.Cast<AccountToWpDocumentAssignment>().Where(assig => assig.AccountId == (element as ItemViewModel).ID &&
                                                                                        assig.WpDocumentId == ID);
                    int index = Children.IndexOf(element);

                    foreach (var assig in list) {
                        assig.Position = index;
                    }
                }

            }
        }

        /// <summary>
        /// Raises Total here and on each TargetViewModel ancestor, stopping at the first parent of
        /// another type or at the root.
        /// </summary>
        public void OnTotalChanged() {
            OnPropertyChanged("Total");

            if (Parent != null && (Parent is TargetViewModel)) {
                (Parent as TargetViewModel).OnTotalChanged();
            }
        }

        public WpDocument GetInnerWpDocument() {
            return _item.WpDocument;
        }

        /// <summary>
        /// Returns the repository's target list for the tree. VirtualSum instead yields one freshly
        /// built item named "Blockbildung" under the VirtualSum root. Any other value throws.
        /// </summary>
        private IEnumerable<TargetItem> GetTargetItemsByTree(TreeToGetElements type) {
            switch (type) {
                case TreeToGetElements.BilanzAktiv:
                    return _repo.TargetItemsForTabBilanzAktiv;
                case TreeToGetElements.BilanzPassiv:
                    return _repo.TargetItemsForTabBilanzPassiv;
                case TreeToGetElements.GuV:
                    return _repo.TargetItemsForTabGuV;
                case TreeToGetElements.Debitor:
                    return _repo.TargetItemsForTabDebitoren;
                case TreeToGetElements.Kreditor:
                    return _repo.TargetItemsForTabKreditoren;
                case TreeToGetElements.NotAssigned:
                    return _repo.TargetItemsForTabNotAssigned;
                case TreeToGetElements.DavonVermerke:
                    return _repo.TargetItemsForTabDavonVermerke;
                case TreeToGetElements.VirtualSum:
                    var result = new List<TargetItem>();
                    result.Add(new TargetItem { WpDocument = new WpDocument { Name = "Blockbildung" }, ParentId = GetRootIdFromTreeToGetElements(TreeToGetElements.VirtualSum) });
                    return result;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Called by ForceLoadChildren after the placeholder is cleared. Child targets come first,
        /// then accounts in ascending assignment Position. Each AddChild fires the position writer,
        /// so positions are rewritten as the list grows. First throws when an assignment names an
        /// account id missing from Accounts.
        /// </summary>
        protected override void LoadChildren() {
            // load children
            IEnumerable<TargetItem> targetItems = GetTargetItemsByTree(_tree);

            // check one by one if item is a child of this item
            foreach (TargetItem targetItem in targetItems.Where(item => item.ParentId == _item.Id)) {
                AddChild(new TargetViewModel(targetItem, _repo, this, _tree));
            }

            List<AccountToWpDocumentAssignment> assignments = new List<AccountToWpDocumentAssignment>();
            foreach (AccountToWpDocumentAssignment item in _repo.AccountToWpDocumentAssignments.Where(item => item.WpDocumentId == _item.Id)) {
                assignments.Add(item);
            }

            // get assignments
            var temp = assignments.OrderBy(assig => assig.Position);

            foreach (AccountToWpDocumentAssignment element in temp) {
                AddChild(new ItemViewModel(_repo.Accounts.First(item => item.Id == element.AccountId), _repo, this));
            }
            base.LoadChildren();
        }
    }
}
