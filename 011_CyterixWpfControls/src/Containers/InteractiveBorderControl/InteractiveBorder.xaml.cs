/*
 * Keeps a movable, resizable InteractiveContainer inside a page-sized area, and keeps four margin
 * values (left, top, right, bottom) in step with where that container sits on the template's
 * canvas. Data flows two ways. A change to a margin, to the page size or to the render size calls
 * SetContainerBounds, which places and sizes the container from the margins. A drag or resize of
 * the container calls UpdateProperties, which writes the margins back from the container's canvas
 * position and size. The _IsBackgroundUpdate flag stops that write-back from starting the first
 * path again. SnapDistance is pushed to the container and also sets the raster viewport and the
 * two raster endpoints to one square cell of that size.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyterix.Wpf.Controls.Containers.InteractiveBorderControl
{
    public partial class InteractiveBorder : ContentControl
    {
        /// <summary>
        /// InteractiveBorder.xaml supplies the template with the "CANVAS" and "CONTAINER" parts.
        /// </summary>
        public InteractiveBorder()
        {
            // Loads the XAML; the template parts are not looked up until OnApplyTemplate runs, so
            // Container and Canvas stay null until then.
            InitializeComponent();
        }

        #region Dependency Properties

        /// <summary>
        /// Default 0. Setting it copies the value to Width and re-runs the container layout through
        /// PageWidthChanged.
        /// </summary>
        public static readonly DependencyProperty PageWidthProperty = DependencyProperty.Register("PageWidth",
                                                                                                  typeof(double),
                                                                                                  typeof(InteractiveBorder),
                                                                                                  new PropertyMetadata(0.0, PageWidthChanged));
        public double PageWidth
        {
            get => (double)GetValue(PageWidthProperty);
            set => SetValue(PageWidthProperty, value);
        }


        /// <summary>
        /// Works like PageWidth for the vertical axis: the value is copied to Height and the
        /// container is laid out again.
        /// </summary>
        public static readonly DependencyProperty PageHeightProperty = DependencyProperty.Register("PageHeight",
                                                                                                   typeof(double),
                                                                                                   typeof(InteractiveBorder),
                                                                                                   new PropertyMetadata(0.0, PageHeightChanged));
        public double PageHeight
        {
            get => (double)GetValue(PageHeightProperty);
            set => SetValue(PageHeightProperty, value);
        }


        /// <summary>
        /// Gap in pixels between this control's left edge and the container. All four border
        /// properties share BorderSizeChanged. A negative value is stored as given but counts as 0
        /// when GetContainerBounds computes the bounds.
        /// </summary>
        public static readonly DependencyProperty BorderLeftProperty = DependencyProperty.Register("BorderLeft",
                                                                                                   typeof(double),
                                                                                                   typeof(InteractiveBorder),
                                                                                                   new PropertyMetadata(0.0, BorderSizeChanged));
        public double BorderLeft
        {
            get => (double)GetValue(BorderLeftProperty);
            set => SetValue(BorderLeftProperty, value);
        }


        public static readonly DependencyProperty BorderRightProperty = DependencyProperty.Register("BorderRight",
                                                                                                    typeof(double),
                                                                                                    typeof(InteractiveBorder),
                                                                                                    new PropertyMetadata(0.0, BorderSizeChanged));
        public double BorderRight
        {
            get => (double)GetValue(BorderRightProperty);
            set => SetValue(BorderRightProperty, value);
        }


        public static readonly DependencyProperty BorderTopProperty = DependencyProperty.Register("BorderTop",
                                                                                                  typeof(double),
                                                                                                  typeof(InteractiveBorder),
                                                                                                  new PropertyMetadata(0.0, BorderSizeChanged));
        public double BorderTop
        {
            get => (double)GetValue(BorderTopProperty);
            set => SetValue(BorderTopProperty, value);
        }


        public static readonly DependencyProperty BorderBottomProperty = DependencyProperty.Register("BorderBottom",
                                                                                                     typeof(double),
                                                                                                     typeof(InteractiveBorder),
                                                                                                     new PropertyMetadata(0.0, BorderSizeChanged));
        public double BorderBottom
        {
            get => (double)GetValue(BorderBottomProperty);
            set => SetValue(BorderBottomProperty, value);
        }


        /// <summary>
        /// Filled from the template part "CONTAINER" in OnApplyTemplate. While it is null,
        /// SetContainerBounds does nothing and SnapDistance changes are not forwarded.
        /// </summary>
        public static readonly DependencyProperty ContainerProperty = DependencyProperty.Register("Container",
                                                                                                  typeof(InteractiveContainer),
                                                                                                  typeof(InteractiveBorder));
        public InteractiveContainer Container
        {
            get => (InteractiveContainer)GetValue(ContainerProperty);
            set => SetValue(ContainerProperty, value);
        }


        /// <summary>
        /// Holds the template part "CANVAS". The property and its type share a name, so calls in
        /// this class such as Canvas.SetLeft still bind to the static methods of the Canvas type,
        /// not to this property.
        /// </summary>
        public static readonly DependencyProperty CanvasProperty = DependencyProperty.Register("Canvas",
                                                                                               typeof(Canvas),
                                                                                               typeof(InteractiveBorder));
        public Canvas Canvas
        {
            get => (Canvas)GetValue(CanvasProperty);
            set => SetValue(CanvasProperty, value);
        }


        /// <summary>
        /// Grid step in pixels, default 1. SetSnapDistance rounds it up before use, so 2.3 becomes
        /// 3 both in the container and in the raster values.
        /// </summary>
        public static readonly DependencyProperty SnapDistanceProperty = DependencyProperty.Register("SnapDistance",
                                                                                                     typeof(double),
                                                                                                     typeof(InteractiveBorder),
                                                                                                     new PropertyMetadata(1.0, SnapDistanceChanged));
        public double SnapDistance
        {
            get => (double)GetValue(SnapDistanceProperty);
            set => SetValue(SnapDistanceProperty, value);
        }


        /// <summary>
        /// Written by SetSnapDistance as one grid cell at the origin; for example, a snap of 5
        /// gives (0, 0, 5, 5).
        /// </summary>
        public static readonly DependencyProperty RasterViewportProperty = DependencyProperty.Register("RasterViewport",
                                                                                                       typeof(Rect),
                                                                                                       typeof(InteractiveBorder));
        public Rect RasterViewport
        {
            get => (Rect)GetValue(RasterViewportProperty);
            set => SetValue(RasterViewportProperty, value);
        }


        /// <summary>
        /// Set to (0, step) by SetSnapDistance, while RasterEndpoint2 gets (step, 0), using the
        /// rounded-up step.
        /// </summary>
        public static readonly DependencyProperty RasterEndpoint1Property = DependencyProperty.Register("RasterEndpoint1",
                                                                                                       typeof(Point),
                                                                                                       typeof(InteractiveBorder));
        public Point RasterEndpoint1
        {
            get => (Point)GetValue(RasterEndpoint1Property);
            set => SetValue(RasterEndpoint1Property, value);
        }

        public static readonly DependencyProperty RasterEndpoint2Property = DependencyProperty.Register("RasterEndpoint2",
                                                                                                        typeof(Point),
                                                                                                        typeof(InteractiveBorder));
        public Point RasterEndpoint2
        {
            get => (Point)GetValue(RasterEndpoint2Property);
            set => SetValue(RasterEndpoint2Property, value);
        }


        public static readonly DependencyProperty ShowRasterProperty = DependencyProperty.Register("ShowRaster",
                                                                                                   typeof(bool),
                                                                                                   typeof(InteractiveBorder));
        public bool ShowRaster
        {
            get => (bool)GetValue(ShowRasterProperty);
            set => SetValue(ShowRasterProperty, value);
        }

        #endregion

        /// <summary>
        /// Static, so one lock object is shared by every InteractiveBorder instance; here it guards
        /// only the write-back in UpdateProperties.
        /// </summary>
        private static readonly Object _Sync = new Object();

        #region Events Subscriptions

        /// <summary>
        /// True only while UpdateProperties writes the four borders; BorderSizeChanged checks it so
        /// those writes do not move the container again.
        /// </summary>
        private bool _IsBackgroundUpdate;

        /// <summary>
        /// Before the template is applied, Container is null and the change is skipped;
        /// OnApplyTemplate later pushes the current SnapDistance.
        /// </summary>
        private static void SnapDistanceChanged(DependencyObject d , DependencyPropertyChangedEventArgs e)
        {
            var control = (InteractiveBorder)d;
            if (control.Container != null)
                control.SetSnapDistance((double)e.NewValue);
        }

        /// <summary>
        /// ActualWidth changes only after the next layout pass, so SetContainerBounds here still
        /// sees the old size; OnRenderSizeChanged runs it again once the new size is in effect.
        /// </summary>
        private static void PageWidthChanged(DependencyObject d , DependencyPropertyChangedEventArgs e)
        {
            var control = (InteractiveBorder)d;
            control.Width = (double)e.NewValue;
            control.SetContainerBounds();
        }

        private static void PageHeightChanged(DependencyObject d , DependencyPropertyChangedEventArgs e)
        {
            var control = (InteractiveBorder)d;
            control.Height = (double)e.NewValue;
            control.SetContainerBounds();
        }

        /// <summary>
        /// Skipped during UpdateProperties. Otherwise the first margin written there would push the
        /// container back to bounds built from a mix of old and new margins.
        /// </summary>
        private static void BorderSizeChanged(DependencyObject d , DependencyPropertyChangedEventArgs e)
        {
            var control = (InteractiveBorder)d;
            if (!control._IsBackgroundUpdate)
                control.SetContainerBounds();
        }

        /// <summary>
        /// The order matters. Container must be found before SetSnapDistance, which dereferences
        /// it, and before SetContainerBounds, which returns early without it.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Container = Template.FindName("CONTAINER" , this) as InteractiveContainer;
            if (Container != null)
                SetSnapDistance(SnapDistance);
            Canvas = Template.FindName("CANVAS" , this) as Canvas;
            SetContainerBounds();
        }

        /// <summary>
        /// ActualWidth and ActualHeight are current at this point, so this is where page-size
        /// changes actually reach the container.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            SetContainerBounds();
        }
        
        #endregion

        #region Utilities

        /// <summary>
        /// Applies GetContainerBounds to the container: the size through Width and Height, the
        /// position through the Canvas.Left and Canvas.Top attached properties. Those attached
        /// properties only take effect while the container's layout parent is a Canvas.
        /// </summary>
        private void SetContainerBounds()
        {
            if (Container == null)
                return;

            var boundsRect = GetContainerBounds();
            Container.Width = boundsRect.Width;
            Container.Height = boundsRect.Height;
            Canvas.SetLeft(Container , boundsRect.X);
            Canvas.SetTop(Container , boundsRect.Y);
        }

        private Rect GetContainerBounds()
        {
            // Before the first layout, ActualWidth or ActualHeight is 0, and an empty Rect (0, 0,
            // 0, 0) is returned, which sizes the container to zero.
            if (ActualWidth == 0 || ActualHeight == 0)
                return new Rect();

            var borderLeft = BorderLeft >= 0 ? BorderLeft : 0;
            var borderTop = BorderTop >= 0 ? BorderTop : 0;
            var borderRight = BorderRight >= 0 ? BorderRight : 0;
            var borderBottom = BorderBottom >= 0 ? BorderBottom : 0;
            // Example: ActualWidth 400 with BorderLeft 50 and BorderRight 30 gives a width of 320
            // at X 50. If the borders add up to more than 400, the width becomes 0 instead of
            // going negative.
            var width = Math.Max(0, ActualWidth - borderLeft - borderRight);
            var height = Math.Max(0, ActualHeight - borderTop - borderBottom);

            return new Rect(borderLeft , borderTop , width , height);
        }

        #endregion
        /// <summary>
        /// Update border widths from the container's position and size
        /// </summary>
        public void UpdateProperties()
        {
            // Inverse of GetContainerBounds: the container's canvas offset and actual size give
            // the four margins. For example, a control 400 wide with the container at left 50 and
            // 300 wide gives BorderLeft 50 and BorderRight 50. SetCurrentValue is used so any
            // bindings on the border properties stay in place instead of being replaced by a local
            // value.
            lock (_Sync)
            {
                // Must be set before the first SetCurrentValue. Each margin change raises
                // BorderSizeChanged, which would otherwise push the container back to the old
                // bounds part way through.
                _IsBackgroundUpdate = true;
                var left = Canvas.GetLeft(Container);
                var top = Canvas.GetTop(Container);
                SetCurrentValue(BorderLeftProperty , left);
                SetCurrentValue(BorderTopProperty , top);
                // The right and bottom values come out negative when the container reaches past
                // this control's edge; GetContainerBounds treats such values as 0.
                SetCurrentValue(BorderRightProperty , ActualWidth - Container.ActualWidth - left);
                SetCurrentValue(BorderBottomProperty , ActualHeight - Container.ActualHeight - top);
                _IsBackgroundUpdate = false;
            }
        }

        /// <summary>
        /// The caller must make sure Container is not null. Ceiling keeps the grid in whole pixels,
        /// so 0.4 becomes 1 and 7.01 becomes 8.
        /// </summary>
        private void SetSnapDistance(double value)
        {
            var value2 = Math.Ceiling(value);
            Container.SnapDistance = value2;
            RasterViewport = new Rect(0 , 0 , value2 , value2);
            RasterEndpoint1 = new Point(0 , value2);
            RasterEndpoint2 = new Point(value2 , 0);
        }
    }
}
