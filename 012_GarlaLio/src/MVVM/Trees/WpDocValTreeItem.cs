/*
 * A tree node for one WpDocumentValue under a WpSumTreeItem parent. It shows the value's note as
 * its name and carries a sum flag and an optional current-year amount. ToString prefers the
 * current value's non-blank note and otherwise falls back to NoteText.
 */
using MinoTia.Algorithm;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.MVVM.Trees
{
    public class WpDocValTreeItem
        : TTreeItem<WpTree, WpSumTreeItem, ITreeItem>, IPersistentViewModel, IWpTreeItem
    {
        public const string PersistenceId = "WpDocValTreeItem";

        public WpDocValTreeItem(WpTree tree, WpSumTreeItem parent, WpDocumentValue documentValue, double? currentYearValue,
            bool isSum)
            : base(tree, parent)
        {
            DocumentValue = documentValue;
            // Name is captured once here, so replacing DocumentValue later leaves Name unchanged,
            // while ToString reads the new value's note.
            Name = documentValue.Note;
            IsSum = isSum;
            CurrentYearValue = currentYearValue;
        }

        #region IWpTreeItem Members

        public bool IsDirty { get; set; }

        public string Name { get; private set; }

        public double? CurrentYearValue { get; set; }

        public int Number { get; set; }

        public override string ToString()
        {
            // If DocumentValue is null, or its note is null, empty or whitespace, control falls
            // through to NoteText.
            if (DocumentValue != null)
                if (!string.IsNullOrWhiteSpace(DocumentValue.Note))
                    return DocumentValue.Note;
            return NoteText;
        }

        #endregion

        #region Public Properties

        public WpDocumentValue DocumentValue { get; set; }

        public bool IsSum { get; private set; }

        #endregion
    }
}
