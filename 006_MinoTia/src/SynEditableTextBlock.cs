/*
 * A TextBlock that enters an edit mode on a double click or a middle-button press. Setting
 * IsInEditMode to true hides the block and places an EditableTextBlockAdorner over it in the
 * adorner layer. Setting it to false removes adorners of that type and shows the block again. The
 * adorner is created once and reused on later edits. DefaultText and MaxLength are only declared
 * and stored here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace MinoTia
{
    public class SynEditableTextBlock : TextBlock
    {
        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.Register("DefaultText", typeof(string), typeof(SynEditableTextBlock), new FrameworkPropertyMetadata(""));
        /// <summary>
        /// Created the first time edit mode is entered and kept afterwards; leaving edit mode
        /// removes it from the layer but does not clear this field.
        /// </summary>
        private EditableTextBlockAdorner _adorner;

        public string DefaultText
        {
            get { return GetValue(DefaultTextProperty) as string; }
            set { SetValue(DefaultTextProperty, value); }
        }

        /// <summary>
        /// Defaults to false, matching the state shown, since the change callback does not run
        /// for a default value.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(SynEditableTextBlock), new UIPropertyMetadata(false, IsInEditModeUpdate));
        public bool IsInEditMode
        {
            get
            {
                return ((bool)GetValue(IsInEditModeProperty)) == true;
            }
            set
            {
                SetValue(IsInEditModeProperty, value);
            }
        }

        private static void IsInEditModeUpdate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var tb = obj as SynEditableTextBlock;
            if (tb != null)
            {
                // Null when no adorner layer is above the block, for example before it is loaded.
                var layer = AdornerLayer.GetAdornerLayer(tb);
                if (layer == null)
                {
                    // The property keeps its new value while the view stays as it was.
                    return;
                }
                if (tb.IsInEditMode)
                {
                    if (tb._adorner == null)
                    {
                        tb._adorner = new EditableTextBlockAdorner(tb);
                    }
                    layer.Add(tb._adorner);
                    // Hidden rather than Collapsed keeps the block's layout size, which the
                    // adorner drawn over it still occupies.
                    tb.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Removes every EditableTextBlockAdorner on this block, not only _adorner, and
                    // leaves adorners of other types in place.
                    var adorners = layer.GetAdorners(tb);
                    if (adorners != null)
                    {
                        foreach (var item in adorners)
                        {
                            if (item is EditableTextBlockAdorner)
                            {
                                layer.Remove(item);
                            }
                        }
                    }
                    tb.Visibility = Visibility.Visible;
                }
            }
        }

        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(SynEditableTextBlock), new UIPropertyMetadata(255));
        public int MaxLength
        {
            get
            {
                return (int)GetValue(MaxLengthProperty);
            }
            set
            {
                SetValue(MaxLengthProperty, value);
            }
        }
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                IsInEditMode = true;
                return;
            }
            // A double click arrives as a second MouseDown with ClickCount 2; a single left or
            // right click does nothing.
            if (e.ClickCount == 2)
            {
                IsInEditMode = true;
            }
        }
    }
}
