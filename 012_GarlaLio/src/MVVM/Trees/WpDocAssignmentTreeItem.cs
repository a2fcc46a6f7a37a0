/*
 * Tree node for one account's assignment to a document, placed under a document node. Its position
 * reads and writes through to the assignment object, and it counts as selected when either its own
 * flag or its multiselection flag is set.
 */
using System;
using Cyterix.Wpf.Controls;
using System.Text;
using MinoTia.Algorithm;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees {
    public partial class WpDocAssignmentTreeItem : TTreeItem<WpTree, WpDocTreeItem, ITreeItem> {
        private AccountToWpDocumentAssignment _assignment;
        private Account _account;

        private bool _multiselection;

        public WpDocAssignmentTreeItem(WpTree tree, WpDocTreeItem parent, Account account, AccountToWpDocumentAssignment assignment)
            : base(tree, parent) {
            Account = account;
            Assignment = assignment;
        }

        
        public AccountToWpDocumentAssignment Assignment {
            get { return _assignment; }
            set {
                _assignment = value;
                
            }
        }

        
        public Account Account {
            get { return _account; }
            private set {
                _account = value;
            }
        }

        public bool Multiselection {
            get { return _multiselection; }
            set {
                if (value == Multiselection) return;
                _multiselection = value;
                // Raises IsSelected rather than Multiselection because the IsSelected getter reads
                // this flag, so bound views must re-read the selection.
                OnPropertyChanged(nameof(IsSelected));
            }

        }

        public override int Position {
            get {

                // Without an account the node reports -1; otherwise it uses the position stored on
                // the assignment.
                if (null != Account) {
                    return Assignment.Position;
                }
                return -1;
            }
            set {
                if (value != Assignment.Position) {
                    // The value is written into the assignment itself, then the parent document
                    // node is told to refresh its child state.
                    Assignment.Position = value;
                    OnPropertyChanged(nameof(Position));
                    if (null != Parent) {
                        Parent.RefreshHasChildren();
                    }
                }
            }
        }




        public override bool IsSelected {
            get {


                // For example, with _isSelected false and Multiselection true, the getter still
                // returns true.
                if (!this._isSelected) {
                    return Multiselection;
                } else {
                    return true;
                }
            }

            set {
                // The setter changes only the node's own flag, so clearing it leaves the node
                // selected while Multiselection stays true.
                if (value == _isSelected)
                    return;

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        
    }
}
