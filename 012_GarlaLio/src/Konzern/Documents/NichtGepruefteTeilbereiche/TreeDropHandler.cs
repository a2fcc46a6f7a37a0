/*
 * Lets the user reorder items within one tree by drag and drop, but only among items that share
 * the same parent document. DragOver decides whether a drop is allowed and shows an insert marker.
 * Drop then moves the item inside the drag source collection and rewrites every item's Position
 * from the new list order, so Position always matches what the tree shows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel;
using GongSolutions.Wpf.DragDrop;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche
{
    public class TreeDropHandler<T> : IDropTarget where T : AuswirkungenItemViewModel
    {
        public void DragOver(DropInfo dropInfo)
        {
            var sourceItem = dropInfo.Data as T;
            if (sourceItem == null) return;

            var targetItem = dropInfo.TargetItem as T;
            if (targetItem == null) return;

            // target ausschluss falsches dokument
            if (sourceItem.WpDocument.ParentWpDocumentId != targetItem.WpDocument.ParentWpDocumentId || sourceItem == targetItem)
            {
                // An item under a different parent document, or an item dropped on itself, gets no
                // effect, so the drag is shown as refused.
                dropInfo.Effects = DragDropEffects.None;
                return;
            }

            dropInfo.Effects = DragDropEffects.Move;
            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;

        }

        public void Drop(DropInfo dropInfo)
        {
            var sourceItem = dropInfo.Data as T;
            if (sourceItem == null) return;

            var targetItem = dropInfo.TargetItem as T;
            if (targetItem == null) return;

            var collection = dropInfo.DragInfo.SourceCollection as ObservableCollection<AuswirkungenItemViewModel>;
            if (collection == null) return;

            var oldIndex = collection.IndexOf(sourceItem);
            var newIndex = dropInfo.UnfilteredInsertIndex;
            // The insert index counts the source item still in place, so moving downwards needs
            // one less: with A,B,C,D, dragging A before D gives insert index 3, newIndex 2, and
            // Move(0,2) yields B,C,A,D.
            if (oldIndex < newIndex) newIndex--;

            // An index past the end is clamped to the last slot, because Move needs an existing
            // index.
            if (newIndex >= collection.Count)
            { // lege ans ende
                newIndex = collection.Count - 1;
            }

            collection.Move(oldIndex, newIndex);

            SyncSort(collection);
        }

        private void SyncSort(IList<AuswirkungenItemViewModel> data)
        {
            int i = 1000;
            // Pre-increment makes positions start at 2000 and step by 1000: three items get 2000,
            // 3000, 4000, replacing any earlier values.
            foreach (var songItemViewModel in data) songItemViewModel.Position = (i += 1000);
        }
    }
}
