/*
 * Draws a small horizontal strip with a caption and an icon button over an adorned element, and
 * turns clicks on the button into a plain ExpandButtonClicked event. The constructor takes the
 * layout direction from a SynRichTextBox target, styles the caption and button, and adds one panel
 * as the only visual child. ArrangeOverride then places that panel beside or below the element
 * according to Orientation.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;

namespace MinoTia
{
    public class AttachmentsAdorner : Adorner
    {
        private readonly VisualCollection _visualChildren;
        private readonly StackPanel _panel = new StackPanel();
        private readonly Label _labelText = new Label();
        private readonly Button _button = new Button();
        private readonly Path _path = new Path();
        public event EventHandler ExpandButtonClicked;
        public Orientation Orientation { get; set; } = Orientation.Vertical;

        public AttachmentsAdorner(UIElement targetElement) : base(targetElement)
        {
            _visualChildren = new VisualCollection(this);

            // Orientation comes from the target only when it is a SynRichTextBox; any other
            // element keeps the Vertical default. The caption margins below are fixed here, but
            // ArrangeOverride reads Orientation again on every pass.
            var rtrb = targetElement as SynRichTextBox;
            if (rtrb != null)
            {
                Orientation = rtrb.AdornerOrientation;
            }

            if (Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                _labelText.Margin = new Thickness(0, 0, 5, 0);
                _labelText.Padding = new Thickness(0, 0, 0, 0);
            }
            else
            {
                _labelText.Margin = new Thickness(0, 0, 0, 5);
            }

            _labelText.Background = Brushes.Transparent;

            // Stretch.Uniform scales this path data to fit the 15 by 15 button, so its raw
            // coordinate range does not matter.
            Geometry g = Geometry.Parse("M 42 62 L 42 80 L 60 80 L 60 140 L 139 220 L 180 220 A 8 8 0 0 0 188 212 L 188 62 L 179 53 L 151 53 C 138 31 114 20 90 20 C 66 20 42 31 29 53 L 0 53 L 0 220 L 42 220 z");
            _labelText.Content = "Attachments";
            _labelText.FontSize = 10;
            _labelText.FontWeight = FontWeights.DemiBold;
            _path.Data = g;
            _path.Fill = Brushes.Black;
            _path.Stretch = Stretch.Uniform;

            _button.Background = Brushes.Transparent;
            _button.Content = _path;
            _button.Width = 15;
            _button.Height = 15;
            _button.ToolTip = "Expand attachments";
            _button.Padding = new Thickness(0);
            _button.BorderThickness = new Thickness(0);
            _button.Cursor = Cursors.Hand;

            _button.Click += ExpandButtonClick;

            _panel.Background = Brushes.Transparent;
            _panel.Orientation = System.Windows.Controls.Orientation.Horizontal;

            _panel.Children.Add(_labelText);
            _panel.Children.Add(_button);

            _visualChildren.Add(_panel);
        }

        public string NotificationText
        {
            get { return (string)_labelText.Content; }
            set { _labelText.Content = value; }
        }

        private void ExpandButtonClick(object sender, RoutedEventArgs e)
        {
            // The sender is the adorner, not the button, and the routed args are replaced with
            // empty EventArgs.
            ExpandButtonClicked?.Invoke(this, new EventArgs());
        }

        protected override int VisualChildrenCount => _visualChildren.Count;

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Horizontal starts the panel at the element's right edge (x = finalSize.Width, y =
            // 0). Vertical puts it just under the element: a 200 by 30 element with an 18-high
            // caption gives the rect (0, 30, 200, 18).
            if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                _panel.Arrange(new Rect(finalSize.Width, 0, finalSize.Width + _labelText.ActualWidth, _labelText.ActualHeight));
            else
                _panel.Arrange(new Rect(0, finalSize.Height, finalSize.Width, _labelText.ActualHeight));

            return finalSize;
        }
    }
}
