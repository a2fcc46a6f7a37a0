// Stands in for GongSolutions.Wpf.DragDrop 0.1 (IDragSource, IDropTarget, DragInfo, DropInfo, DropTargetAdorners): the drag and drop contract the tree and list view models implement.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDragSource
    {
        void StartDrag(DragInfo dragInfo);
    }

    public interface IDropTarget
    {
        void DragOver(DropInfo dropInfo);

        void Drop(DropInfo dropInfo);
    }

    /// <summary>What is dragged: the source sets Data and Effects in StartDrag.</summary>
    public class DragInfo
    {
        public DragInfo(object sourceItem, IEnumerable sourceItems, IEnumerable sourceCollection)
        {
            SourceItem = sourceItem;
            SourceItems = sourceItems;
            SourceCollection = sourceCollection;
        }

        public object Data { get; set; }

        public DragDropEffects Effects { get; set; }

        public object SourceItem { get; private set; }

        public IEnumerable SourceItems { get; private set; }

        public IEnumerable SourceCollection { get; private set; }
    }

    /// <summary>Where it is dropped: the target sets Effects and DropTargetAdorner in DragOver.</summary>
    public class DropInfo
    {
        public DropInfo(DragInfo dragInfo, object targetItem, IEnumerable targetCollection, int insertIndex)
        {
            DragInfo = dragInfo;
            Data = dragInfo.Data;
            TargetItem = targetItem;
            TargetCollection = targetCollection;
            InsertIndex = insertIndex;
        }

        public object Data { get; private set; }

        public DragInfo DragInfo { get; private set; }

        public object TargetItem { get; private set; }

        public IEnumerable TargetCollection { get; private set; }

        public int InsertIndex { get; private set; }

        /// <summary>The insert index in the unfiltered collection: the index of the target item there, or InsertIndex.</summary>
        public int UnfilteredInsertIndex
        {
            get
            {
                var list = TargetCollection as IList;
                if (list == null || TargetItem == null) return InsertIndex;
                int index = list.IndexOf(TargetItem);
                return index < 0 ? InsertIndex : index;
            }
        }

        public DragDropEffects Effects { get; set; }

        /// <summary>The adorner type shown over the target (one of DropTargetAdorners).</summary>
        public Type DropTargetAdorner { get; set; }
    }

    public static class DropTargetAdorners
    {
        public static Type Highlight => typeof(DropTargetHighlightAdorner);

        public static Type Insert => typeof(DropTargetInsertionAdorner);
    }

    /// <summary>Frames the target element.</summary>
    public class DropTargetHighlightAdorner : Adorner
    {
        public DropTargetHighlightAdorner(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(null, new Pen(SystemColors.HighlightBrush, 2), new Rect(AdornedElement.RenderSize));
        }
    }

    /// <summary>Draws the insertion line at the top edge of the target element.</summary>
    public class DropTargetInsertionAdorner : Adorner
    {
        public DropTargetInsertionAdorner(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawLine(new Pen(Brushes.Gray, 2), new Point(0, 0), new Point(AdornedElement.RenderSize.Width, 0));
        }
    }
}
