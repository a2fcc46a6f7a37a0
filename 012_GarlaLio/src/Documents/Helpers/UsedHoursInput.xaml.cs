/*
 * A WPF input control for an hours estimate and the hours actually used, with a remark field that
 * appears when the two differ and a finished flag. Text changes in either hours box re-run
 * DeterminRemark, which shows or hides the remark panel and recomputes CanBeFinished through
 * CheckCanBeFinished. Pressing Enter or leaving a box commits its text: it is normalised to a
 * two-decimal number or cleared. Committing the used-hours box also marks the control modified and
 * raises UsedHoursChanged. CanBeFinishedChanged tells the host when the finish state may need
 * rechecking.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MinoTia;

namespace GarlaLio.Documents.Helpers {
    /// <summary>
    /// Interaktionslogik für UsedHoursInput.xaml
    /// </summary>
    public partial class UsedHoursInput : UserControl {
        /// <summary>
        /// Group separators and exactly two decimals, culture-dependent; 1234.5 becomes "1,234.50"
        /// under an English culture.
        /// </summary>
        private const string DecimalStringFormatDouble = "{0:#,0.00}";

        public static DependencyProperty IndendationProperty =
            DependencyProperty.Register("Indentation", typeof(double), typeof(UsedHoursInput),
                new FrameworkPropertyMetadata(32400.0));

        #region Constructors

        public UsedHoursInput() {
            InitializeComponent();

            // After a click, the group box's check state is reset from IsFinished, so clicking it
            // does not change that state by itself.
            groupBox.MouseUp += (sender, args) => groupBox.IsChecked = IsFinished;

            hoursTextBox.TextChanged += (sender, args) => DeterminRemark();
            usedHoursTextBox.TextChanged += (sender, args) => DeterminRemark();
        }

        #endregion Constructors

        #region Events and Methods

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Only events whose original source is a TextBox are handled; others pass through.
            if (!(e.OriginalSource is TextBox module1Txt)) {
                return;
            }

            if (e.Key == Key.Return) {
                TextBox_ValidateAndUpdateValue(module1Txt);
            }
        }

        public bool CheckCanBeFinished() {
            bool hasUsedTime;
            try {
                hasUsedTime = Convert.ToDouble(usedHoursTextBox.Text) > 0;
            } catch (Exception) {
                hasUsedTime = false;
            }

            // Finishing needs positive used hours and, while the remark box is visible, a
            // non-empty remark. The return value reflects only the used hours.
            this.CanBeFinished = hasUsedTime &&
                (!remarkTextBox.IsVisible || !string.IsNullOrEmpty(remarkTextBox.Text));

            return hasUsedTime;
        }

        public event EventHandler CanBeFinishedChanged;

        /// <summary>The page's hours values this input shows (set by the page).</summary>
        public WpBasicPage.UsedHoursValues Result { get; set; }

        /// <summary>Raised when a used-hours value has been committed.</summary>
        public event EventHandler UsedHoursChanged;

        public bool CanBeFinished { get; private set; }

        /// <summary>True once the user has committed a used-hours value.</summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Commits one box. Valid text is rewritten in the standard format; invalid text is
        /// cleared, with a warning only if it was not already empty.
        /// </summary>
        private void TextBox_ValidateAndUpdateValue(TextBox module1Txt) {
            string newText;
            try {
                newText = string.Format(DecimalStringFormatDouble,
                            Convert.ToDouble(module1Txt.Text));
            } catch {
                if (module1Txt.Text != string.Empty)
                    MinoTia.SynMessageBox.Show(DemoLanguage.cNumericalValueInvalid,
                        DemoLanguage.cInputError, SynMessageBoxButtons.OK,
                        SynMessageBoxIcons.Warning);

                newText = string.Empty;
            }

            // Rewriting Text also fires the boxes' TextChanged handlers, so DeterminRemark runs
            // there as well as below.
            if (newText != module1Txt.Text) {
                module1Txt.Text = newText;
                CanBeFinishedChanged?.Invoke(this, new EventArgs());
            }

            this.DeterminRemark();

            // UsedHoursChanged fires on every commit of the used box, even when its text did not
            // change.
            if (module1Txt == usedHoursTextBox) {
                IsModified = true;
                UsedHoursChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void DeterminRemark() {
            double fHoursEstimated = 0;
            double fHoursUsed = 0;

            try {
                // If the first parse throws, the second is skipped and both values stay 0, which
                // hides the remark.
                if (!string.IsNullOrEmpty(this.hoursTextBox.Text)) fHoursEstimated = Convert.ToDouble(this.hoursTextBox.Text);
                if (!string.IsNullOrEmpty(this.usedHoursTextBox.Text)) fHoursUsed = Convert.ToDouble(this.usedHoursTextBox.Text);
            } catch (FormatException exc) {
                Trace.WriteLine(exc);
            }

            Visibility neView = Visibility.Hidden;
            // A tolerance of 0.01 ignores rounding noise; estimate 8.00 against used 7.50 gives
            // 0.5, so the remark shows.
            if (Math.Abs(fHoursUsed - fHoursEstimated) > 0.01) {
                neView = Visibility.Visible;
            }

            // The event is raised only when visibility actually flips. Hidden keeps the panel's
            // layout space.
            if (this.remarkPanel.Visibility != neView) {
                this.remarkPanel.Visibility = neView;
                CanBeFinishedChanged?.Invoke(this, new EventArgs());
            }

            this.CheckCanBeFinished();
        }

        private void Label_MouseUp(object sender, MouseButtonEventArgs e) {
            // Copies the estimate into the used box; its TextChanged handler already updates the
            // remark before the explicit call.
            this.usedHoursTextBox.Text = this.hoursTextBox.Text;

            this.DeterminRemark();
            usedHoursTextBox.Focus();
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            TextBox textBox;
            if ((textBox = e.OriginalSource as TextBox) != null) {
                TextBox_ValidateAndUpdateValue(textBox);

                // When a remark is required and a value was entered, focus jumps to the remark box
                // instead of the next control.
                if (this.remarkPanel.IsVisible) {
                    if (textBox.Text != string.Empty) {
                        remarkTextBox.Focus();
                        e.Handled = true;
                    }
                }
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            if (scrollViewer != null) {
                double offsetOld = scrollViewer.VerticalOffset;

                // Each wheel event scrolls one line regardless of delta size.
                if (e.Delta > 0) scrollViewer.LineUp();
                else scrollViewer.LineDown();

                // The offset is read before scrolling. If the inner viewer was not already at the
                // edge in the wheel's direction, it keeps the event; otherwise the scroll is
                // passed to the nearest parent ScrollViewer.
                if ((e.Delta > 0 && offsetOld > 0) || (e.Delta < 0 && offsetOld < scrollViewer.ScrollableHeight)) {
                    e.Handled = true;
                    return;
                }

                ScrollViewer parentScrollViewer = UIHelper.TryFindParent<ScrollViewer>(scrollViewer);
                if (parentScrollViewer != null) {
                    if (e.Delta > 0) parentScrollViewer.LineUp();
                    else parentScrollViewer.LineDown();
                    e.Handled = true;
                }
            }
        }

        #region Properties - HasUsedHours

        /// <summary>
        /// Gets a flag indicating whether hours were spent
        /// </summary>
        public bool HasUsedHours {
            get {
                double usedHours;
                // Uses the current culture and accepts group separators, so formatted text like
                // "1,234.50" parses; empty or invalid text gives false.
                if (double.TryParse(usedHoursTextBox.Text, out usedHours))
                    return usedHours > 0;
                return false;
            }
        }

        #endregion

        #region Properties - IsFinished

        public bool IsFinished {
            get => finishedCheckBox.IsChecked;
            set {
                // Check box and group box are kept in step, and the event is raised only on a real
                // change.
                if (finishedCheckBox.IsChecked != value) {
                    finishedCheckBox.IsChecked = value;
                    groupBox.IsChecked = value;

                    CanBeFinishedChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        #endregion

        #region Properties - Indentation

        /// <summary>
        /// The margins of grid and remarkPanel are changed only through this setter.
        /// </summary>
        public double Indentation {
            get => (double)this.GetValue(IndendationProperty);
            set {
                this.SetValue(IndendationProperty, value);

                var neControlMarginRemark = grid.Margin;
                neControlMarginRemark.Left = value;
                grid.Margin = neControlMarginRemark;

                neControlMarginRemark = remarkPanel.Margin;
                neControlMarginRemark.Left = value;
                remarkPanel.Margin = neControlMarginRemark;
            }
        }

        #endregion

        private void RemarkTextBox_OnTextChanged(object sender, TextChangedEventArgs e) {
            this.CheckCanBeFinished();
        }

        #endregion Events and Methods
    }
}
