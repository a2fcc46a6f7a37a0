/*
 * Edits a four-sided print margin through four text boxes that stay in sync with the PrintMargin
 * dependency property. Setting the property runs OnPrintMarginChanged, which writes each side into
 * its box and raises PrintMarginChanged. Leaving a box parses its text with GetMargin, builds a
 * new margin from the current one with that side replaced, and assigns it back, which runs the
 * same callback again. After each edit all four boxes are checked, and a message box appears if
 * any one of them fails to parse as a non-negative number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using MinoTia;
using GarlaLio.Reports;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for PrintMarginEditor.xaml
    /// </summary>
    public partial class PrintMarginEditor : UserControl
    {
        /// <summary>
        /// Raised from the property callback, not from the text boxes, so it fires both for
        /// assignments in code and for edits committed on focus loss; the argument may carry a null
        /// margin.
        /// </summary>
        public event EventHandler<PrintMarginEditor, EventArgs<WpPrintMargin>> PrintMarginChanged;

        /// <summary>
        /// Gets or sets the margins for the printed page
        /// </summary>
        public WpPrintMargin PrintMargin
        {
            get { return (WpPrintMargin) GetValue(PrintMarginProperty); }
            set { SetValue(PrintMarginProperty, value); }
        }

        // Using a DependencyProperty as the backing store for PrintMargin.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PrintMarginProperty =
            DependencyProperty.Register("PrintMargin", typeof (WpPrintMargin), typeof (PrintMarginEditor),
                                        new PropertyMetadata(default(WpPrintMargin), OnPrintMarginChanged));

        /// <summary>
        /// Does nothing if the sender is not a PrintMarginEditor or if the old and new values
        /// compare equal under Equals.
        /// </summary>
        private static void OnPrintMarginChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var control = property as PrintMarginEditor;
            if (control != null)
            {
                if (!Equals(args.OldValue, args.NewValue))
                {
                    var margin = args.NewValue as WpPrintMargin;
                    // A null margin clears all four boxes.
                    if (margin == null)
                    {
                        control.TopMarginBox.Text = "";
                        control.LeftMarginBox.Text = "";
                        control.RightMarginBox.Text = "";
                        control.BottomMarginBox.Text = "";
                    }
                    else
                    {
                        // A side equal to float.MinValue leaves its box as it is, except that the
                        // literal text "(empty)" becomes an empty string. Any other value is
                        // written with float.ToString, so it follows the current culture.
                        if (margin.Top != float.MinValue)
                        {
                            float value = (float)margin.Top;
                            control.TopMarginBox.Text = value.ToString() ?? "";
                        }
                        else if (Equals(control.TopMarginBox.Text, "(empty)"))
                        {
                            control.TopMarginBox.Text = "";
                        }

                        if (margin.Left != float.MinValue)
                        {
                            float value = (float)margin.Left;
                            control.LeftMarginBox.Text = value.ToString() ?? "";
                        }
                        else if (Equals(control.LeftMarginBox.Text, "(empty)"))
                        {
                            control.LeftMarginBox.Text = "";
                        }

                        if (margin.Right != float.MinValue)
                        {
                            float value = (float)margin.Right;
                            control.RightMarginBox.Text = value.ToString() ?? "";
                        }
                        else if (Equals(control.RightMarginBox.Text, "(empty)"))
                        {
                            control.RightMarginBox.Text = "";
                        }

                        if (margin.Bottom != float.MinValue)
                        {
                            float value = (float)margin.Bottom;
                            control.BottomMarginBox.Text = value.ToString() ?? "";
                        }
                        else if (Equals(control.BottomMarginBox.Text, "(empty)"))
                        {
                            control.BottomMarginBox.Text = "";
                        }
                    }

                    // The event fires after the boxes are updated, so handlers see the new text.
                    if (control.PrintMarginChanged != null)
                    {
                        control.PrintMarginChanged(control, new EventArgs<WpPrintMargin>(margin));
                    }
                }
            }
        }

        public PrintMarginEditor()
        {
            InitializeComponent();

            IsEnabledChanged += PrintMarginEditor_IsEnabledChanged;
        }

        /// <summary>
        /// Commits the box that lost focus. For example, with all margins at 1 and "0.5" typed into
        /// LeftMarginBox, the new margin is (0.5, 1, 1, 1) in constructor order left, top, right,
        /// bottom.
        /// </summary>
        private void printMargin_LostFocus(object sender, RoutedEventArgs e)
        {
            float defaultValue = 0f;
            TextBox textBox = sender as TextBox;

            // Negative or unparsable text gives null, and the current margin is kept.
            float? value = GetMargin(textBox);
            if (value != null)
            {
                defaultValue = (float)value;

                var top = 0f;
                var left = 0f;
                var right = 0f;
                var bottom = 0f;
                // With no current margin, the other three sides default to zero.
                if (PrintMargin != null)
                {
                    top = (float)PrintMargin.Top;
                    left = (float)PrintMargin.Left;
                    right = (float)PrintMargin.Right;
                    bottom = (float)PrintMargin.Bottom;
                }

                if (textBox == TopMarginBox)
                {
                    top = defaultValue;
                }
                else if (textBox == LeftMarginBox)
                {
                    left = defaultValue;
                }
                else if (textBox == RightMarginBox)
                {
                    right = defaultValue;
                }
                else if (textBox == BottomMarginBox)
                {
                    bottom = defaultValue;
                }

                var margin = new WpPrintMargin(left, top, right, bottom);
                // The assignment is skipped when the new margin compares equal to the current one.
                if (!Equals(margin, PrintMargin))
                {
                    PrintMargin = margin;
                }
            }

            // All four boxes are checked again, not only the one just edited, so a bad value left
            // in another box also brings up the warning. The method returns quietly only when
            // every box parses.
            value = GetMargin(TopMarginBox);
            if (value != null)
            {
                value = GetMargin(LeftMarginBox);
                if (value != null)
                {
                    value = GetMargin(RightMarginBox);
                    if (value != null)
                    {
                        value = GetMargin(BottomMarginBox);
                        if (value != null)
                        {
                            return;
                        }
                    }
                }
            }

            MinoTia.SynMessageBoxResult result =
                SynMessageBox.Show("No Auto Margins",
                                   "At least one value in the Page Margins must be a number from 0 to 12.",
                                   SynMessageBoxButtons.OK, SynMessageBoxIcons.Exclamation);
        }

        /// <summary>
        /// The constructor attaches this handler, so the sender is this control. It copies the new
        /// enabled state onto each of the four boxes.
        /// </summary>
        private static void PrintMarginEditor_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as PrintMarginEditor;
            var value = (bool) e.NewValue;

            control.TopMarginBox.IsEnabled = value;
            control.LeftMarginBox.IsEnabled = value;
            control.RightMarginBox.IsEnabled = value;
            control.BottomMarginBox.IsEnabled = value;
        }

        /// <summary>
        /// Empty or null text counts as 0, a parsed value of zero or more is returned unchanged,
        /// and negative or unparsable text gives null. For example, "" gives 0, "2.5" gives 2.5
        /// under a culture that uses a dot as the decimal separator, and "-1" and "abc" give null.
        /// </summary>
        private static float? GetMargin(TextBox textBox)
        {
            var textValue = textBox.Text;
            float? value = null;

            float newValue;
            if (!string.IsNullOrEmpty(textValue))
            {
                if (float.TryParse(textValue, out newValue))
                {
                    if (newValue >= 0f)
                    {
                        value = newValue;
                    }
                }
            }
            else
            {
                value = 0f;
            }
            return value;
        }
    }
}
