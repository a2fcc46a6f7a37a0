/*
 * Draws a child element in the adorner layer above an adorned element, shifted by Offset. The
 * constructor adds the adorner to the layer at once; changing Offset asks the layer to update, so
 * GetDesiredTransform appends a translation after the base transform. The child is measured and
 * arranged at the adorner's size, and hit testing is turned off.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Holders
{
    class ElementOffsetAdorner : Adorner
    {
        private readonly AdornerLayer adornerlayer;
        private readonly UIElement child;
        private Point offset;

        public ElementOffsetAdorner(UIElement adornedElement, UIElement child) : base(adornedElement)
        {
            adornerlayer = AdornerLayer.GetAdornerLayer(adornedElement);
            adornerlayer.Add(this);
            this.child = child;
            IsHitTestVisible = false;
        }

        public Point Offset
        {
            get { return offset; }
            set
            {
                // Equal values skip the layer update.
                if (offset != value)
                {
                    offset = value;
                    adornerlayer.Update(AdornedElement);
                }
            }
        }

        public void RefreshLayout()
        {
            // Removes the adorner from the layer, which takes the child off screen.
            adornerlayer.Remove(this);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(offset.X, offset.Y));
            return result;
        }

        /// <summary>
        /// The child is the single visual child, so every index returns it.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            child.Measure(constraint);
            return child.DesiredSize;
        }

        protected override int VisualChildrenCount => 1;
    }
}
