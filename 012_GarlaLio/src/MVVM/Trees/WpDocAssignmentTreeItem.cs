using System;
using Cyterix.Wpf.Controls;
using System.Text;
using MinoTia.Algorithm;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees {
    /// <summary>
    /// Tree node for one account-to-document assignment under a document node; most members read
    /// Assignment and Account without null checks, so both are expected to be set.
    /// </summary>
    public class WpDocAssignmentTreeItem : TTreeItem<WpTree, WpDocTreeItem, ITreeItem>, IWpTreeItem {
        private AccountToWpDocumentAssignment _assignment;
        private Account _account;

        private bool _multiselection;
        private readonly double TOLERANCE = Holders.EmbeddedData.ToDoubleValue(32952);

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
                // IsSelected is derived from this flag, so the view is told about IsSelected, not
                // Multiselection.
                OnPropertyChanged(nameof(IsSelected));
            }

        }

        /// <summary>
        /// Reads and writes the same DecimalValue as Value, but the setter skips the tolerance
        /// check and raises no change notice.
        /// </summary>
        public double? CurrentYearValue {
            get {
                return Assignment.DecimalValue;
            }
            set {
                if (Assignment == null) return;
                // A null value leaves the stored value unchanged instead of clearing it.
                if (!value.HasValue) return;
                Assignment.DecimalValue = value.Value;
            }
        }

        public override int Position {
            get {

                if (null != Account) {
                    return Account.Position;
                }
                // -1 stands for a node without an account.
                return -1;
            }
            set {
                if (value != Account.Position) {
                    Account.Position = value;
                    OnPropertyChanged(nameof(Position));
                    if (null != Parent) {
                        // The parent's child state is rebuilt after a position change so its view
                        // reflects the new order.
                        Parent.RefreshHasChildren();
                    }
                }
            }
        }
        public int Number {
            get {
                return Assignment.Position;
            }
            set {
                if (value != Assignment.Position) {
                    Assignment.Position = value;
                    OnPropertyChanged(nameof(Number));
                    // FullNumber is read from the assignment and depends on its position, so it is
                    // refreshed with Number.
                    OnPropertyChanged(nameof(FullNumber));
                }
            }
        }

        public string FullNumber {
            get {
                return Assignment.FullPosition;
            }
        }



        public string Name {
            get {
                return Assignment.Name;
            }
            set {
                if (value != Assignment.Name) {
                    Assignment.Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public double Value {
            get {
                return Assignment.DecimalValue;
            }
            set {
                // Changes no larger than TOLERANCE are ignored, so no write and no change notice
                // happens for near-equal values.
                if (Math.Abs(value - Assignment.DecimalValue) > TOLERANCE) {
                    Assignment.DecimalValue = value;

                    OnPropertyChanged(nameof(Value));
                    if (null != Parent) {
                        Parent.RefreshHasChildren();
                    }
                }
            }
        }


        public bool IsSplit {
            get {
                if (Assignment == null) return false;
                // A booking counts as split when it refers to a numeric resource.
                return Assignment.NumericResourceId.HasValue;
            }
        }


        public override bool IsSelected {
            get {


                // A node counts as selected when it is selected itself or when multiselection is
                // on, so turning multiselection off shows its own selection again.
                if (!this._isSelected) {
                    return Multiselection;
                } else {
                    return true;
                }
            }

            set {
                if (value == _isSelected)
                    return;

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public override string ToString() {
            var builder = new StringBuilder();
            builder.Append("Document ");
            builder.Append(FullNumber);
            // FullNumber and Value above still read Assignment, so this branch is reached only if
            // those reads succeed.
            if (Assignment == null) {
                builder.Append(" (split)");
            } else {
                builder.AppendFormat(" [value: {0}]", Assignment.MoneyValue);
                builder.Append(" - not account assignment");
                builder.AppendFormat(" {0} ({1})", Assignment.DecimalValue, Assignment.CurrentYearPart);
            }
            if (Account == null) {
                builder.Append(" - invoice");
            } else {
                builder.Append(" - subdocument link");
                builder.Append(Account.Name);
            }
            builder.AppendFormat(", Value: {0}, Id: {1}, Version: {2}.", Value, Id, Version);
            return builder.ToString();

        }
        
        
    }
}
