using GongSolutions.Wpf.DragDrop;
using MinoTia.Algorithm;
using System.Collections.Generic;
using System.Windows;

namespace GarlaLio.MVVM.Trees
{
    public partial class WpTreeDragAndDrop : IDropTarget, IDragSource
    {
        public bool IsFlatTree { get; set; }

        public void DragOver(DropInfo dropInfo)
        {
            // Both hover and drop go through ReArrangeTree; a flat tree passes false, any other
            // value passes true.
            ReArrangeTree(IsFlatTree != true, dropInfo);
        }

        public void Drop(DropInfo dropInfo)
        {
            ReArrangeTree(IsFlatTree != true, dropInfo);
        }

        public void StartDrag(DragInfo dragInfo)
        {
            // A list of several items is only made draggable when its first item is an assignment;
            // a one-item list, or a list of other items, sets no effect and so cannot be dragged.
            var sourceItemsList = dragInfo.SourceItems as List<object>;
            if (sourceItemsList != null)
            {
                if (sourceItemsList.Count > 1)
                {
                    if (sourceItemsList[0] as WpDocAssignmentTreeItem != null)
                    {
                        dragInfo.Effects = DragDropEffects.Move;
                        dragInfo.Data = dragInfo.SourceItems;
                    }
                }
            }
            else if (dragInfo.SourceItem as WpDocAssignmentTreeItem != null)
            {
                dragInfo.Effects = DragDropEffects.Move;
                dragInfo.Data = dragInfo.SourceItem;
            }
            else if (dragInfo.SourceItems as WpDocTreeMultipleItems != null)
            {
                dragInfo.Effects = DragDropEffects.Move;
                dragInfo.Data = dragInfo.SourceItems;
            }
            else if (dragInfo.SourceItem as WpDocTreeItem != null)
            {
                dragInfo.Effects = DragDropEffects.Move;
                // The whole SourceItems collection is passed as the payload here, even though the
                // check was on the single SourceItem.
                dragInfo.Data = dragInfo.SourceItems;
            }
        }

        /// <summary>
        /// Walks up from the element itself and returns the first DataContext of type T, or
        /// default(T) if none is found before the root.
        /// </summary>
        public static T FindParentDataContext<T>(DependencyObject element)
        {
            var result = default(T);
            var currentElement = element;
            while (currentElement != null)
            {
                var frameworkElement = currentElement as System.Windows.FrameworkElement;
                if (frameworkElement != null)
                {
                    if (frameworkElement.DataContext is T)
                    {
                        result = (T)frameworkElement.DataContext;
                        break;
                    }
                }
                currentElement = UIHelper.TryFindParent<DependencyObject>(currentElement);
            }
            return result;
        }
    }
}
