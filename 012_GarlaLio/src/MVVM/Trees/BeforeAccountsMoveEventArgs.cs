/*
 * Describes a pending move of WpDocAssignmentTreeItem items into a WpDocTreeItem at a given index.
 * A handler can veto the move by setting the Cancel flag inherited from CancelEventArgs. The
 * constructor sets all three values once, and the private setters leave handlers read-only access.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace GarlaLio.MVVM.Trees
{
    public class BeforeAccountsMoveEventArgs : CancelEventArgs
    {
        private IEnumerable<WpDocAssignmentTreeItem> _SourceAccounts;
        private WpDocTreeItem _Target;
        private int _InsertIndex;

        public BeforeAccountsMoveEventArgs(IEnumerable<WpDocAssignmentTreeItem> sourceAccounts, WpDocTreeItem target, int insertIndex)
        {
            SourceAccounts = sourceAccounts;
            Target = target;
            // The index is stored as given, with no range check against Target here.
            InsertIndex = insertIndex;
        }

        public IEnumerable<WpDocAssignmentTreeItem> SourceAccounts
        {
            get { return _SourceAccounts; }
            private set { _SourceAccounts = value; }
        }

        public WpDocTreeItem Target
        {
            get { return _Target; }
            private set { _Target = value; }
        }

        public int InsertIndex
        {
            get { return _InsertIndex; }
            private set { _InsertIndex = value; }
        }
    }
}
