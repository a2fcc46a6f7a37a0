/*
 * A content holder that the user can drag and resize with the mouse on its parent
 * InteractiveBorder's canvas, with its edges snapping to a SnapDistance grid. Mouse commands bound
 * from the template switch one shared _MouseHandlingMode between None, Resizing and Dragging, so
 * only one gesture runs at a time. A down command starts the gesture and captures the mouse, the
 * move commands do the work, and an up command sets the mode back to None and releases the
 * capture. Each resize or move step sets Canvas.Left/Top or Width/Height on this control and then
 * calls Parent.UpdateProperties, so the border's margin properties follow. The raster helpers turn
 * a raw coordinate into a snapped one and shift _OrigMouseDownPoint by the same correction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Cyterix.Wpf.Controls.Containers.InteractiveBorderControl.Enums;
using Cyterix.Wpf.Mvvm.Commands;
using Cyterix.Wpf.Mvvm.Helpers;

namespace Cyterix.Wpf.Controls.Containers.InteractiveBorderControl
{
    public partial class InteractiveContainer : ContentControl
    {
        /// <summary>
        /// InteractiveContainer.xaml supplies the template with the resize handles and the move tag.
        /// </summary>
        public InteractiveContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must point to the owning InteractiveBorder before any resize or drag, because the
        /// commands call its UpdateProperties and pass it to the raster math. Inside this class the
        /// name hides FrameworkElement.Parent, so "Parent" means this property, not the logical
        /// parent.
        /// </summary>
        public static readonly DependencyProperty ParentProperty = DependencyProperty.Register("Parent",
                                                                                               typeof(InteractiveBorder),
                                                                                               typeof(InteractiveContainer));
        public InteractiveBorder Parent
        {
            get => (InteractiveBorder)GetValue(ParentProperty);
            set => SetValue(ParentProperty , value);
        }


        /// <summary>
        /// Set from Content in OnContentChanged. It keeps its previous value when the content
        /// becomes null.
        /// </summary>
        public static readonly DependencyProperty EmbeddedControlProperty = DependencyProperty.Register("EmbeddedControl",
                                                                                                        typeof(FrameworkElement),
                                                                                                        typeof(InteractiveContainer));
        public FrameworkElement EmbeddedControl
        {
            get => (FrameworkElement)GetValue(EmbeddedControlProperty);
            set => SetValue(EmbeddedControlProperty , value);
        }

        /// <summary>
        /// Grid step read by the raster helpers; InteractiveBorder writes it already rounded up.
        /// There is no change callback, so a new value takes effect at the next mouse move.
        /// </summary>
        public static readonly DependencyProperty SnapDistanceProperty = DependencyProperty.Register("SnapDistance",
                                                                                                     typeof(double),
                                                                                                     typeof(InteractiveContainer),
                                                                                                     new PropertyMetadata(1.0, null));
        public double SnapDistance
        {
            get => (double)GetValue(SnapDistanceProperty);
            set => SetValue(SnapDistanceProperty , value);
        }


        /// <summary>
        /// Content must be a FrameworkElement; any other non-null content throws after the base
        /// handler has already run. Width and Height are reset to NaN (Auto) so the content takes
        /// its size from this container instead of keeping a fixed one.
        /// </summary>
        protected override void OnContentChanged(Object oldContent , Object newContent)
        {
            base.OnContentChanged(oldContent , newContent);
            if (newContent != null)
            {
                EmbeddedControl = newContent as FrameworkElement;
                if (EmbeddedControl != null)
                {
                    EmbeddedControl.Width = Double.NaN;
                    EmbeddedControl.Height = Double.NaN;
                }
                else
                    throw new Exception("The content must be control derrived from FrameworkElement");
            }
        }

        #region Resize Container

        /// <summary>
        /// A resize step that would leave 20 pixels or less in that direction is dropped, not
        /// clamped, so the edge stays where it was.
        /// </summary>
        private const double _MinContainerHeight = 20.0;
        private const double _MinContainerWidth = 20.0;
        /// <summary>
        /// Shared by the resize and move commands. Each down command needs None, and either up
        /// command sets it back to None.
        /// </summary>
        private MouseHandlingMode _MouseHandlingMode;

        /// <summary>
        /// Gets a delegate command that handles mouse down on resize rectangle
        /// </summary>
        public ICommand ResizeMouseDownCommand
        {
            get
            {
                // Each read of the property builds a new command. The commands share state only
                // through the fields, not through the command objects.
                return new DelegateCommand<MouseButtonEventArgs>(x => {
                    if (_MouseHandlingMode != MouseHandlingMode.None)
                        return;
                    if (x.LeftButton != MouseButtonState.Pressed)
                        return;

                    var rectTag = x.Source as System.Windows.Shapes.Rectangle;
                    if (rectTag == null)
                        return;

                    // The mode is set before the capture, so the move commands see Resizing as
                    // soon as events arrive.
                    _MouseHandlingMode = MouseHandlingMode.Resizing;

                    // Capturing on the handle keeps move events coming to it while the pointer
                    // runs outside the thin rectangle.
                    Mouse.Capture(rectTag);
                    // The handle's Name must match a ResizeDirection member, for example
                    // "TopLeft"; otherwise Enum.Parse throws.
                    var direction = (ResizeDirection)Enum.Parse(typeof(ResizeDirection) , rectTag.Name);
                    DisplayCursor(rectTag , direction);
                }
                );
            }
        }

        /// <summary>
        /// Gets a delegate command that handles mouse move on resize rectangle
        /// </summary>
        public ICommand ResizeMouseMoveCommand
        {
            get
            {
                return new DelegateCommand<MouseEventArgs>(x =>
                                                {
                                                    var rectTag = x.Source as System.Windows.Shapes.Rectangle;
                                                    if (rectTag == null)
                                                        return;

                                                    // The cursor is updated on every move over a handle,
                                                    // even when no resize is in progress, so hovering
                                                    // already shows the resize shape.
                                                    var direction = (ResizeDirection)Enum.Parse(typeof(ResizeDirection) , rectTag.Name);
                                                    DisplayCursor(rectTag , direction);

                                                    if (_MouseHandlingMode != MouseHandlingMode.Resizing)
                                                        return;

                                                    ResizeContainer(rectTag , direction);
                                                }
                );
            }
        }

        /// <summary>
        /// Gets a delegate command that handles mouse up on resize rectangle
        /// </summary>
        public ICommand ResizeMouseUpCommand
        {
            get
            {
                return new DelegateCommand<object>(x => {
                                                       // Clears the mode without checking it and releases
                                                       // whatever element holds the capture.
                                                       _MouseHandlingMode = MouseHandlingMode.None;
                                                       Mouse.Capture(null);
                                                   }
                );
            }
        }

        /// <summary>
        /// Resizes the container at a specified direction
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="direction"></param>
        public void ResizeContainer(System.Windows.Shapes.Rectangle rect , ResizeDirection direction)
        {
            // The pointer is read relative to the handle's nearest InteractiveBorder ancestor,
            // while the raster math uses Parent. Both must be the same element for the coordinates
            // to match. For corners the vertical edge is handled first, then the horizontal one;
            // each can be rejected at the minimum size on its own.
            var point = Mouse.GetPosition(UIHelper.FindVisualParent<InteractiveBorder>(rect));
            switch (direction)
            {
                case ResizeDirection.Top:
                    rect.Cursor = Cursors.SizeNS;
                    ResizeTop(point);
                    break;
                case ResizeDirection.Bottom:
                    rect.Cursor = Cursors.SizeNS;
                    ResizeBottom(point);
                    break;
                case ResizeDirection.Left:
                    rect.Cursor = Cursors.SizeWE;
                    ResizeLeft(point);
                    break;
                case ResizeDirection.Right:
                    rect.Cursor = Cursors.SizeWE;
                    ResizeRight(point);
                    break;
                case ResizeDirection.TopLeft:
                    rect.Cursor = Cursors.SizeNWSE;
                    ResizeTop(point);
                    ResizeLeft(point);
                    break;
                case ResizeDirection.TopRight:
                    rect.Cursor = Cursors.SizeNESW;
                    ResizeTop(point);
                    ResizeRight(point);
                    break;
                case ResizeDirection.BottomLeft:
                    rect.Cursor = Cursors.SizeNESW;
                    ResizeBottom(point);
                    ResizeLeft(point);
                    break;
                case ResizeDirection.BottomRight:
                    rect.Cursor = Cursors.SizeNWSE;
                    ResizeBottom(point);
                    ResizeRight(point);
                    break;
                default:
                    break;
            }
            // Runs after every edge change so the border's margins describe the new position and
            // size.
            Parent.UpdateProperties();
        }

        private void ResizeTop(Point point)
        {
            // GetPointYRaster also shifts _OrigMouseDownPoint. During a resize nothing reads that
            // field until the next drag start overwrites it.
            var y = GetPointYRaster(point.Y , this , Parent);

            // Keeps the bottom edge fixed. For example, top 100 and height 200 with the pointer
            // snapped to 80 gives a delta of 20, so the new top is 80 and the height 220.
            var deltaHeight = Canvas.GetTop(this) - y;

            if (ActualHeight + deltaHeight <= _MinContainerHeight)
                return;

            Canvas.SetTop(this , y);
            Height = ActualHeight + deltaHeight;
        }

        private void ResizeBottom(Point point)
        {
            var y = GetPointYRaster(point.Y , this , Parent);
            var top = Canvas.GetTop(this);
            // The top stays where it is; for example, top 50 with a snapped Y of 250 gives a
            // height of 200. The step is ignored when the height would be 20 or less, or when Y
            // lies past the parent's bottom.
            var height = y - top;

            if (height <= _MinContainerHeight)
                return;
            if (y > Parent.ActualHeight)
                return;
            Height = height;
        }

        private void ResizeLeft(Point point)
        {
            var x = GetPointXRaster(point.X , this , Parent);
            // Mirror of ResizeTop for the horizontal axis: the right edge stays fixed. For
            // example, left 100 and width 200 with a snapped X of 90 gives left 90 and width 210.
            var deltaWidth = Canvas.GetLeft(this) - x;

            if (ActualWidth + deltaWidth <= _MinContainerWidth)
                return;

            Canvas.SetLeft(this , x);
            Width = ActualWidth + deltaWidth;
        }

        private void ResizeRight(Point point)
        {
            var x = GetPointXRaster(point.X , this , Parent);
            var left = Canvas.GetLeft(this);
            // The left edge stays where it is. The step is ignored when the width would be 20 or
            // less, or when X lies past the parent's right edge.
            var width = x - left;

            if (width <= _MinContainerWidth)
                return;
            if (x > Parent.ActualWidth)
                return;
            Width = width;
        }

        #endregion

        #region Cursor
        /// <summary>
        /// Displays cursor, depending on resize direction
        /// </summary>
        public void DisplayCursor(System.Windows.Shapes.Rectangle rect , ResizeDirection direction)
        {
            // Same direction-to-cursor mapping as ResizeContainer; an unknown direction leaves the
            // cursor unchanged.
            switch (direction)
            {
                case ResizeDirection.Top:
                    rect.Cursor = Cursors.SizeNS;
                    break;
                case ResizeDirection.Bottom:
                    rect.Cursor = Cursors.SizeNS;
                    break;
                case ResizeDirection.Left:
                    rect.Cursor = Cursors.SizeWE;
                    break;
                case ResizeDirection.Right:
                    rect.Cursor = Cursors.SizeWE;
                    break;
                case ResizeDirection.TopLeft:
                    rect.Cursor = Cursors.SizeNWSE;
                    break;
                case ResizeDirection.TopRight:
                    rect.Cursor = Cursors.SizeNESW;
                    break;
                case ResizeDirection.BottomLeft:
                    rect.Cursor = Cursors.SizeNESW;
                    break;
                case ResizeDirection.BottomRight:
                    rect.Cursor = Cursors.SizeNWSE;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Move Container
        /// <summary>
        /// Last pointer position in Parent coordinates during a drag. Each move uses the delta from
        /// it, stores the new pointer position, and then the raster helpers add their snap
        /// correction.
        /// </summary>
        private Point _OrigMouseDownPoint;

        /// <summary>
        /// Gets a delegate command that handles mouse down on moveTagRect rectangle
        /// </summary>
        public ICommand MoveMouseDownCommand
        {
            get
            {
                return new DelegateCommand<MouseButtonEventArgs>(x => {
                    if (_MouseHandlingMode != MouseHandlingMode.None)
                        return;
                    if (x.LeftButton != MouseButtonState.Pressed)
                        return;

                    // The mouse is captured by the nearest ContentControl that UIHelper finds from
                    // the clicked element, so moves keep arriving when the pointer runs ahead of
                    // the control.
                    var grid = UIHelper.FindVisualParent<ContentControl>(x.OriginalSource as DependencyObject);
                    if (grid == null)
                        return;

                    _MouseHandlingMode = MouseHandlingMode.Dragging;
                    _OrigMouseDownPoint = x.GetPosition(Parent);

                    grid.CaptureMouse();
                    // Marking the event handled stops it from bubbling further up to ancestor
                    // handlers.
                    x.Handled = true;
                }
                );
            }
        }

        /// <summary>
        /// Gets a delegate command that handles mouse move on moveTagRect rectangle
        /// </summary>
        public ICommand MoveMouseMoveCommand
        {
            get
            {
                return new DelegateCommand<MouseEventArgs>(x => {
                    if (_MouseHandlingMode != MouseHandlingMode.Dragging)
                        return;

                    var point = x.GetPosition(Parent);
                    //Check if mouse point is the same, no change on position
                    if (point == _OrigMouseDownPoint)
                        return;

                    // Example: a drag that started at (100, 100) and moves to (110, 104) gives a
                    // vector of (10, 4), so the proposed position is the current Left/Top plus
                    // (10, 4) before snapping.
                    var vector = point - _OrigMouseDownPoint;
                    _OrigMouseDownPoint = point;

                    var dropPoint = GetDropPoint(vector , this , Parent);

                    Canvas.SetLeft(this , dropPoint.X);
                    Canvas.SetTop(this , dropPoint.Y);

                    // Keeps the border's margin properties in step after each drag step.
                    Parent.UpdateProperties();
                }
                );
            }
        }

        /// <summary>
        /// Gets a delegate command that handles mouse up on moveTagRect rectangle
        /// </summary>
        public ICommand MoveMouseUpCommand
        {
            get
            {
                return new DelegateCommand<Object>(x => {
                                                       // Identical to the resize up command, so either one
                                                       // ends whichever gesture is running.
                                                       _MouseHandlingMode = MouseHandlingMode.None;
                                                       Mouse.Capture(null);
                                                   }
                );
            }
        }

        #endregion

        #region Raster
        public Rect GetBounds(FrameworkElement child , FrameworkElement parent)
        {
            // Box the control covers in parent coordinates. Without a transform it equals (Left,
            // Top, ActualWidth, ActualHeight); with a rotation or scale it is the axis-aligned box
            // around the transformed shape.
            return child.TransformToVisual(parent).TransformBounds(new Rect(0 , 0 , child.ActualWidth , child.ActualHeight));
        }

        /// <summary>
        /// get image drop point depend to Raster and bounds
        /// </summary>
        /// <param name="rectangleDragVector"></param>
        /// <param name="child"></param>
        /// <param name="parent"></param>
        /// <returns>point of location of image </returns>
        private Point GetDropPoint(Vector rectangleDragVector , FrameworkElement child , FrameworkElement parent)
        {
            // Adds the drag vector to the current canvas offset, then snaps each axis on its own.
            var currentPoint = GetCurrentPoint(rectangleDragVector);
            var bounds = GetBounds(child , parent);
            var x = GetPointXRaster(currentPoint.X , child , parent);
            var y = GetPointYRaster(currentPoint.Y , child , parent);
            return new Point(x , y);
        }
        /// <summary>
        /// Gets current image position
        /// </summary>
        /// <param name="vector"></param>
        /// <returns>Position</returns>
        private Point GetCurrentPoint(Vector vector)
        {
            return new Point(Canvas.GetLeft(this) + vector.X , Canvas.GetTop(this) + vector.Y);
        }

        /// <summary>
        /// Gets the X value of converted X point from the InteractiveBorder container
        /// </summary>
        /// <param name="X"></param>
        /// <param name="child"></param>
        /// <param name="parent"></param>
        /// <returns>x</returns>
        private double GetPointXRaster(double X , FrameworkElement child , FrameworkElement parent)
        {
            // A coordinate at or left of 0 is pinned to 0 without touching _OrigMouseDownPoint.
            // The value difference is half the gap between the transformed width and the render
            // width: 0 without a transform, 10 for a 100-wide control whose box is 120 wide. A
            // negative value means the box is narrower than the render width, and its sign picks
            // the helper.
            if (X <= 0.0)
                return 0;

            var bounds = GetBounds(child , parent);
            var difference = (bounds.Width - child.RenderSize.Width) / 2;
            if (difference < 0)
            {
                return LowerDifferenceX(X , difference , bounds , parent);
            }
            return HigherDifferenceX(X , difference , bounds , parent);
        }

        /// <summary>
        /// There are three cases. If the box is past the left edge, x becomes the rounded-up
        /// difference. If it is past the right edge, the box is placed flush with the parent's
        /// right edge. Otherwise X is rounded up to the next grid line and difference is added; for
        /// example, step 10, X 43 and difference -5 give sdiff 2 and x 45.
        /// </summary>
        private double LowerDifferenceX(double X , double difference , Rect bounds , FrameworkElement parent)
        {
            double x;
            var sdiff = 0.0;
            if (bounds.Left < 0)
            {
                difference = Math.Ceiling(difference);
                sdiff = difference;
                x = difference;
            }
            else if (bounds.Right > parent.RenderSize.Width)
            {
                x = parent.RenderSize.Width - bounds.Width + difference;
                sdiff = difference + SnapDistance;
            }
            else
            {
                sdiff = SnapDistance - X % SnapDistance + difference;
                x = X + sdiff;
            }
            // The same correction goes into the drag reference, so the next delta is reduced by it
            // and the pointer's offset from the control stays steady instead of the snap adding up
            // over time.
            _OrigMouseDownPoint.X += sdiff;
            return x;
        }

        /// <summary>
        /// The inner case rounds X up to the next grid line, unless the box would then pass the
        /// parent's right edge; in that case it snaps down. Example: step 10, width 100, parent
        /// 500, X 405 first gives 410, but 510 is past 500, so sdiff becomes -5 and x becomes 400.
        /// </summary>
        private double HigherDifferenceX(double X , double difference , Rect bounds , FrameworkElement parent)
        {
            double x;
            var sdiff = 0.0;
            if (bounds.Left < 0)
            {
                difference = Math.Ceiling(difference);
                sdiff = difference + 1;
                x = sdiff;
            }
            else if (bounds.Right > parent.RenderSize.Width)
            {
                // Past the right edge, the box is pinned to the parent's right side, moved down by
                // X's remainder within one grid step and then floored.
                sdiff = difference - X % SnapDistance;
                sdiff = Math.Floor(sdiff);
                x = parent.RenderSize.Width - bounds.Width + sdiff;
            }
            else
            {
                sdiff = SnapDistance - X % SnapDistance + difference;
                x = X + sdiff;
                if (x + bounds.Width > parent.RenderSize.Width)
                {
                    sdiff = difference - X % SnapDistance;
                    sdiff = Math.Floor(sdiff);
                    x = Math.Ceiling(X + sdiff);
                }
            }
            _OrigMouseDownPoint.X += sdiff;
            return x;
        }

        /// <summary>
        /// Gets the Y value of the point
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="child"></param>
        /// <param name="parent"></param>
        /// <returns>y</returns>
        private double GetPointYRaster(double Y , FrameworkElement child , FrameworkElement parent)
        {
            // Vertical twin of GetPointXRaster: Y at or above 0 pins to 0, and the sign of the
            // height gap between the transformed box and the render size picks the helper.
            if (Y <= 0)
                return 0;

            var bounds = GetBounds(child , parent);
            var difference = (bounds.Height - child.RenderSize.Height) / 2;
            if (difference < 0)
            {
                return LowerDifferenceY(Y , difference , bounds , parent);
            }
            return HigherDifferenceY(Y , difference , bounds , parent);
        }

        /// <summary>
        /// Same three cases as LowerDifferenceX, using the top and bottom edges. For example, step
        /// 10, Y 27 and difference 0 give sdiff 3 and y 30.
        /// </summary>
        private double LowerDifferenceY(double Y , double difference , Rect bounds , FrameworkElement parent)
        {
            double y;

            var sdiff = 0.0;
            if (bounds.Top < 0)
            {
                difference = Math.Ceiling(difference);
                sdiff = difference;
                y = difference;
            }
            else if (bounds.Bottom > parent.RenderSize.Height)
            {
                y = parent.RenderSize.Height - bounds.Height + difference;
                sdiff = difference + SnapDistance;
            }
            else
            {
                sdiff = SnapDistance - Y % SnapDistance + difference;
                y = Y + sdiff;
            }
            _OrigMouseDownPoint.Y += sdiff;
            return y;
        }

        /// <summary>
        /// Same logic as HigherDifferenceX on the vertical axis. For example, step 10, height 100,
        /// parent 300, Y 205 first gives 210, but 310 is past 300, so the result is 200.
        /// </summary>
        private double HigherDifferenceY(double Y , double difference , Rect bounds , FrameworkElement parent)
        {
            double y;
            var sdiff = 0.0;
            if (bounds.Top < 0)
            {
                difference = Math.Ceiling(difference);
                sdiff = difference;
                y = difference;
            }
            else if (bounds.Bottom > parent.RenderSize.Height)
            {
                sdiff = difference - Y % SnapDistance;
                sdiff = Math.Floor(sdiff);
                y = parent.RenderSize.Height - bounds.Height + sdiff;
            }
            else
            {
                sdiff = SnapDistance - Y % SnapDistance + difference;
                y = Y + sdiff;
                if (y + bounds.Height > parent.RenderSize.Height)
                {
                    sdiff = difference - Y % SnapDistance;
                    sdiff = Math.Floor(sdiff);
                    y = Math.Ceiling(Y + sdiff);
                }
            }
            // Shifts the drag reference by the vertical correction, as the X helpers do for X.
            _OrigMouseDownPoint.Y += sdiff;
            return y;
        }
        #endregion
    }
}
