using System;
using Cyterix.Wpf.Controls;
using System.Text;
using MinoTia.Algorithm;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees {
    public partial class WpDocAssignmentTreeItem : IWpTreeItem
    {
        private readonly double TOLERANCE = Holders.EmbeddedData.ToDoubleValue(32952);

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
