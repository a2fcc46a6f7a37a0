/*
 * Edits a text style (bold, italic, underline, font size and optional alignment) and shows it live
 * on the previewText element. SetStyle loads a WpPrintStyle through the CLR property setters, and
 * each setter stores its dependency property and pushes the change into the preview through an
 * Apply helper. The toggle-button, combo-box and key handlers feed user input into the same
 * properties and helpers. GetStyle reads the properties back into a new WpPrintStyle stamped with
 * Version. The _inSetStyle flag, shared by SetStyle and FontSize_SelectionChanged, keeps
 * programmatic loading from being handled as a user pick.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaLio.Reports;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for TextStyleEditor.xaml
    /// </summary>
    public partial class TextStyleEditor : UserControl
    {
        /// <summary>
        /// Passed as the first argument of every WpPrintStyle that GetStyle builds.
        /// </summary>
        public const Int32 Version = 1;

        /// <summary>
        /// A new array is built from the three alignment buttons on each read. The alignment
        /// handler uses it to uncheck the other buttons, and GetStyle uses it to tell whether any
        /// alignment is chosen.
        /// </summary>
        private ToggleButton[] _toggleButtons => new ToggleButton[] { this.leftAlignButton,
            this.centerAlignButton, this.rightAlignButton };

        public TextStyleEditor()
        {
            InitializeComponent();

            // Fills the size list. This loop adds 6, 8, …, 24 (ten entries), the next loop adds
            // 26, 29 and 32, and then 36, 48 and 72 are added one at a time.
            for (int i = 6; i <= 24; i += 2)
                this.fontSizeComboBox.Items.Add(new ComboBoxItem { Content = i.ToString() });

            for (int i = 26; i <= 32; i += 3)
                this.fontSizeComboBox.Items.Add(new ComboBoxItem { Content = i.ToString() });

            this.fontSizeComboBox.Items.Add(new ComboBoxItem { Content = "36" });

            this.fontSizeComboBox.Items.Add(new ComboBoxItem { Content = "48" });

            this.fontSizeComboBox.Items.Add(new ComboBoxItem { Content = "72" });

            // Binds the XAML to this control's own properties, such as Demotext and
            // ShowTextAlignmentButtons.
            this.DataContext = this;
        }

        public static readonly DependencyProperty BoldProperty =
            DependencyProperty.Register(
                "Bold", typeof(Boolean), typeof(TextStyleEditor), new PropertyMetadata(default(Boolean)));

        /// <summary>
        /// Like Italic and Underline, this updates the preview only when the CLR setter runs. A
        /// value written straight through SetValue, as a binding does, changes the property without
        /// calling ApplyBold.
        /// </summary>
        public Boolean Bold
        {
            get { return (Boolean)GetValue(BoldProperty); }
            set
            {
                SetValue(BoldProperty, value);
                ApplyBold(value);
            }
        }

        public static readonly DependencyProperty ItalicProperty =
            DependencyProperty.Register(
                "Italic", typeof(Boolean), typeof(TextStyleEditor), new PropertyMetadata(default(Boolean)));

        public Boolean Italic
        {
            get { return (Boolean)GetValue(ItalicProperty); }
            set
            {
                SetValue(ItalicProperty, value);
                ApplyItalic(value);
            }
        }

        public static readonly DependencyProperty UnderlineProperty =
            DependencyProperty.Register(
                "Underline", typeof(Boolean), typeof(TextStyleEditor), new PropertyMetadata(default(Boolean)));

        public Boolean Underline
        {
            get { return (Boolean)GetValue(UnderlineProperty); }
            set
            {
                SetValue(UnderlineProperty, value);
                ApplyUnderline(value);
            }

        }

        public static readonly DependencyProperty UserFontSizeProperty =
            DependencyProperty.Register(
                "UserFontSize", typeof(String), typeof(TextStyleEditor), new PropertyMetadata(
                    WpPrintStyle.DefaultParagraphStyle.FontSize.ToString()));

        /// <summary>
        /// The size is kept as text so it can mirror the combo box. Its default is the default
        /// paragraph style's font size.
        /// </summary>
        public String UserFontSize
        {
            get { return (String)GetValue(UserFontSizeProperty); }
            set
            {
                SetValue(UserFontSizeProperty, value);
                var fontSize = 12;
                Int32.TryParse(UserFontSize, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out fontSize);
                // The preview is drawn 5 units larger than the stored size, so "12" shows at 17.
                // Whitespace around the digits is accepted, as in " 12 ".
                this.previewText.FontSize = fontSize + 5;
            }
        }

        public static readonly DependencyProperty DemotextProperty =
            DependencyProperty.Register(
                "Demotext", typeof(String), typeof(TextStyleEditor), new PropertyMetadata(
                    (String)"Demotext"));

        public String Demotext
        {
            get { return (String)GetValue(DemotextProperty); }
            set { SetValue(DemotextProperty, value); }
        }

        public void SetStyle(WpPrintStyle styles)
        {
            // This flag is set only while SetStyle runs, so the SelectionChanged raised by loading
            // the combo box text does not feed back into UserFontSize.
            _inSetStyle = true;

            this.Bold = styles.Bold;
            this.Italic = styles.Italic;
            this.Underline = styles.Underline;

            this.UserFontSize = styles.FontSize.ToString();

            // This runs while _inSetStyle is true, so the SelectionChanged it may raise returns
            // early instead of writing UserFontSize again.
            this.fontSizeComboBox.Text = styles.FontSize.ToString();

            // Setting alignment also checks the matching toggle button. A null alignment leaves
            // the buttons as they are and shows the preview left-aligned.
            this.TextAlignment = styles.TextAlignment;

            _inSetStyle = false;
        }

        /// <summary>
        /// The font size is parsed from the UserFontSize text with the same whitespace rules as the
        /// setter, using the invariant culture.
        /// </summary>
        public WpPrintStyle GetStyle()
        {
            var fontSize = 10;
            Int32.TryParse(this.UserFontSize, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out fontSize);

            // Alignment is written into the style only if one of the three buttons is checked.
            // Otherwise the style carries null, meaning no alignment was chosen.
            if (_toggleButtons.Any(button => button.IsChecked == true))
                return new WpPrintStyle(Version, Bold, Italic, Underline, fontSize, this.TextAlignment);

            return new WpPrintStyle(Version, Bold, Italic, Underline, fontSize, null);
        }

        private Boolean _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
            }
        }

        /// <summary>
        /// True only for the duration of SetStyle.
        /// </summary>
        Boolean _inSetStyle = false;

        /// <summary>
        /// This handler and the two after it update only the preview from the button's checked
        /// state. Checked maps to true, while unchecked and indeterminate both map to false.
        /// </summary>
        private void Bold_Click(object sender, RoutedEventArgs e)
        {
            var tb = sender as ToggleButton;
            if (tb == null)
                return;

            ApplyBold(tb.IsChecked == true);
        }

        private void ItalicButton_Click(object sender, RoutedEventArgs e)
        {
            var tb = sender as ToggleButton;
            if (tb == null)
                return;

            ApplyItalic(tb.IsChecked == true);
        }

        private void UnderlineButton_Click(object sender, RoutedEventArgs e)
        {
            var tb = sender as ToggleButton;
            if (tb == null)
                return;

            ApplyUnderline(tb.IsChecked == true);
        }

        private void FontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // A selection change raised while SetStyle runs is swallowed, so only user picks are
            // handled.
            if (cb == null || _inSetStyle)
            {
                return;
            }

            // Only the first newly selected item is used. A change that only removes a selection
            // adds nothing and is ignored.
            var selectionCount = e.AddedItems.Count;

            if (selectionCount == 0)
                return;

            ComboBoxItem cbi = e.AddedItems[0] as ComboBoxItem;
            if (cbi == null)
                return;

            // An item whose content is not a string falls back to the default paragraph font size.
            string itemText = cbi.Content as string ?? WpPrintStyle.DefaultParagraphStyle.FontSize.ToString();

            this.UserFontSize = itemText;
        }

        /// <summary>
        /// Runs on each key release, so text typed into the combo box updates the size as the user
        /// types.
        /// </summary>
        private void _cbFontSizes_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null)
                return;
            string itemText = cb.Text;

            int fs = 0;
            if (Int32.TryParse(itemText, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out fs))
            {
                // Only whole sizes from 6 to 72 are accepted. Typing "20" sets the preview to 20,
                // and then the UserFontSize setter raises it to 25.
                if (fs > 5 && fs < 73)
                {
                    this.previewText.FontSize = fs;
                    this.UserFontSize = fs.ToString();
                    return;
                }
            }

            // Text that does not parse or is out of range, such as "4" or "abc", resets to the
            // default paragraph font size, both on the preview and in UserFontSize.
            this.previewText.FontSize = WpPrintStyle.DefaultParagraphStyle.FontSize;
            this.UserFontSize = WpPrintStyle.DefaultParagraphStyle.FontSize.ToString();
        }

        private void ApplyBold(Boolean bold)
        {
            this.previewText.FontWeight = bold ? FontWeights.Bold : FontWeights.Normal;
        }

        private void ApplyItalic(Boolean italic)
        {
            this.previewText.FontStyle = italic ? FontStyles.Italic : FontStyles.Normal;
        }

        private void ApplyUnderline(Boolean underline)
        {
            // Null clears every decoration from the preview, not only an underline.
            this.previewText.TextDecorations = underline ? TextDecorations.Underline : null;
        }

        public static readonly DependencyProperty ShowTextAlignmentButtonsProperty =
            DependencyProperty.Register(
                "ShowTextAlignmentButtons", typeof(Boolean), typeof(TextStyleEditor), new PropertyMetadata(default(Boolean)));

        /// <summary>
        /// Only stores the value. Any effect on the alignment buttons comes from the XAML bound to
        /// it.
        /// </summary>
        public Boolean ShowTextAlignmentButtons
        {
            get { return (Boolean)GetValue(ShowTextAlignmentButtonsProperty); }
            set
            {
                SetValue(ShowTextAlignmentButtonsProperty, value);
            }
        }

        /// <summary>
        /// Null, which means no alignment chosen, is previewed as left alignment.
        /// </summary>
        private void ApplyTextAlignment(TextAlignment? alignment)
        {
            if (alignment.HasValue)
                this.previewText.TextAlignment = alignment.Value;
            else
                this.previewText.TextAlignment = System.Windows.TextAlignment.Left;
        }

        public static readonly DependencyProperty IsTextAlignmentLeftProperty =
            DependencyProperty.Register(
                "IsTextAlignmentLeft", typeof(Boolean?), typeof(TextStyleEditor), new PropertyMetadata(
                    default(Boolean?)));

        private Boolean? _isTextAlignmentLeft;
        /// <summary>
        /// Backed by a plain field rather than IsTextAlignmentLeftProperty. The TextAlignment
        /// setter assigns it only the value true, and only for Left.
        /// </summary>
        public Boolean? IsTextAlignmentLeft
        {
            get
            {
                return _isTextAlignmentLeft;
            }
            set
            {
                _isTextAlignmentLeft = value;
            }
        }

        /// <summary>
        /// Returns true when no alignment is set. Otherwise it returns true only for Center.
        /// IsTextAlignmentRight follows the same pattern for Right.
        /// </summary>
        public Boolean IsTextAlignmentCenter
        {
            get
            {
                if (TextAlignment == null)
                    return TextAlignment == null;
                else
                    return TextAlignment == System.Windows.TextAlignment.Center;
            }
        }

        public Boolean IsTextAlignmentRight
        {
            get
            {
                if (TextAlignment == null)
                    return TextAlignment == null;
                else
                    return TextAlignment == System.Windows.TextAlignment.Right;
            }
        }

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register(
                "TextAlignment", typeof(TextAlignment?), typeof(TextStyleEditor), new PropertyMetadata(
                    default(TextAlignment?)));

        /// <summary>
        /// The setter checks the button that matches Left, Center or Right but does not uncheck the
        /// others. Keeping only one button checked is done by TextAlignment_Click.
        /// </summary>
        public TextAlignment? TextAlignment
        {
            get { return (TextAlignment?)GetValue(TextAlignmentProperty); }
            set
            {
                SetValue(TextAlignmentProperty, value);
                TextAlignment? align = value;
                if (align == System.Windows.TextAlignment.Left)
                {
                    this.IsTextAlignmentLeft = true;
                    this.leftAlignButton.IsChecked = true;
                }
                else if (value == System.Windows.TextAlignment.Center)
                {
                    this.centerAlignButton.IsChecked = true;
                }
                else if (value == System.Windows.TextAlignment.Right)
                {
                    this.rightAlignButton.IsChecked = true;
                }

                // Runs for every value, including null, so the preview always follows the stored
                // alignment.
                ApplyTextAlignment(value);
            }
        }

        /// <summary>
        /// Makes the three toggle buttons act as an optional radio group. Checking one unchecks the
        /// rest, and unchecking the active one clears the alignment.
        /// </summary>
        private void TextAlignment_Click(object sender, RoutedEventArgs e)
        {
            var tb = sender as ToggleButton;
            if (tb != null)
            {
                if (tb.IsChecked == true)
                {
                    foreach (var b in _toggleButtons.Where(button => button != tb))
                    {
                        b.IsChecked = false;
                    }
                }
                // A button with no content does nothing more after the others are unchecked.
                if (tb.Content != null)
                {
                    if (tb.IsChecked == true)
                    {
                        var align = tb.Content.ToString();
                        // The alignment is chosen by the button's content text. Content other than
                        // "Left", "Center" or "Right" leaves the alignment unchanged.
                        if (align == "Left")
                        {
                            this.TextAlignment = System.Windows.TextAlignment.Left;
                            return;
                        }
                        if (align == "Center")
                        {
                            this.TextAlignment = System.Windows.TextAlignment.Center;
                            return;
                        }
                        if (align == "Right")
                        {
                            this.TextAlignment = System.Windows.TextAlignment.Right;
                            return;
                        }
                    }
                    else
                    {
                        // Unchecking clears the alignment, so GetStyle returns null for it and the
                        // preview falls back to left alignment.
                        this.TextAlignment = null;
                    }
                }
            }
        }
    }

}
