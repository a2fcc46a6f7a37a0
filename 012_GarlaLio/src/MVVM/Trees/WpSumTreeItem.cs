/*
 * A document tree node that recomputes its display whenever its document's value list changes.
 */
using System.Collections.Specialized;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM.Trees
{
    public class WpSumTreeItem : WpDocTreeItem
    {
        public WpSumTreeItem(WpTree tree, WpDocTreeItem parent, WpDocument document)
            : base(tree, parent, document)
        {
            // Relies on the base constructor having set _Document; any add, remove, replace or
            // reset on the list then calls UpdateDisplayValue.
            _Document.WpDocumentValueList.CollectionChanged += UpdateDisplayValue;
        }

        #region Public Methods

        public void UpdateDisplayValue(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event arguments are ignored, so every kind of change triggers the same full
            // DataUpdate.
            DataUpdate();
        }

        #endregion
    }
}
