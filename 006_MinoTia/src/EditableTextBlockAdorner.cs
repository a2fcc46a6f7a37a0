using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace MinoTia
{
    /// <summary>
    /// Lays a TextBox over a SynEditableTextBlock while it is in edit mode. The box edits the
    /// block's text; Enter or leaving the box ends edit mode, Escape restores the old text.
    /// </summary>
    public class EditableTextBlockAdorner : Adorner
    {
        private readonly VisualCollection _visuals;
        private readonly TextBox _textBox;
        private readonly SynEditableTextBlock _textBlock;
        private string _oldText;

        public EditableTextBlockAdorner(SynEditableTextBlock adornedElement)
            : base(adornedElement)
        {
            _textBlock = adornedElement;
            _visuals = new VisualCollection(this);
            _textBox = new TextBox
            {
                MaxLength = adornedElement.MaxLength,
                FontSize = adornedElement.FontSize,
                FontFamily = adornedElement.FontFamily,
                FontWeight = adornedElement.FontWeight
            };
            // The binding writes on every keystroke, so the block's Text is already changed while
            // typing. This is why Escape has to write _oldText back.
            _textBox.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = adornedElement, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            _textBox.KeyUp += TextBox_KeyUp;
            // Leaving the box ends editing and keeps what was typed.
            _textBox.LostFocus += (s, e) => _textBlock.IsInEditMode = false;
            _textBox.IsVisibleChanged += TextBox_IsVisibleChanged;
            _visuals.Add(_textBox);
        }

        private void TextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_textBox.IsVisible)
            {
                // The old text is taken before DefaultText is filled in, so Escape on an empty
                // block restores it empty.
                _oldText = _textBlock.Text;
                if (string.IsNullOrEmpty(_textBlock.Text))
                    _textBlock.Text = _textBlock.DefaultText;
                // Focus must come first, so the selection is active and typing replaces the whole
                // text.
                _textBox.Focus();
                _textBox.SelectAll();
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Text is restored before edit mode ends.
                _textBlock.Text = _oldText;
                _textBlock.IsInEditMode = false;
            }
            else if (e.Key == Key.Enter)
            {
                _textBlock.IsInEditMode = false;
            }
        }

        /// <summary>
        /// The text box is the only visual child. Without this count and GetVisualChild it would
        /// neither render nor take input.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _textBox.Measure(constraint);
            // Measures the box but reports the block's own size, so the adorner does not change
            // the layout.
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The box is 10 wider and 4 taller than the block: a 100×20 block gets a 110×24 box.
            _textBox.Arrange(new Rect(0, 0, AdornedElement.RenderSize.Width + 10, AdornedElement.RenderSize.Height + 4));
            return finalSize;
        }
    }
}
