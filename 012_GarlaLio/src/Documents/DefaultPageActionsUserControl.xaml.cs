/*
 * Code-behind for a user control whose dependency properties push their values onto child elements
 * named in its markup: SaveButton, PrintButton and QuickPrintImage. A value set through a CLR
 * wrapper, a binding or a style goes through SetValue, and the registered change callback then
 * copies the new value onto the matching child. A mouse-enter handler on the save button animates
 * the opacity of HoverLabel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace GarlaLio.Documents
{
    /// <summary>
    /// User Control for page Action Buttons
    /// </summary>
    public partial class DefaultPageActionsUserControl
    {
        /// <summary>
        /// Creates a new DefaultPageActionsUserControl.
        /// </summary>
        public DefaultPageActionsUserControl()
        {
            // This creates the named child fields from markup, and the change callbacks below read
            // them, so it must run before any of them touch a child.
            InitializeComponent();
        }

        /// <summary>
        /// Identifies the SaveButtonVisibility dependency property
        /// </summary>
        public static readonly DependencyProperty SaveButtonVisibilityProperty =
            DependencyProperty.Register(
                "SaveButtonVisibility",
                typeof(Visibility),
                typeof(DefaultPageActionsUserControl),
                new PropertyMetadata(Visibility.Visible, OnSaveButtonVisibilityChanged));

        /// <summary>
        /// WPF calls this only when the effective value changes, so while the property stays at its
        /// Visible default, SaveButton keeps whatever visibility its markup gives it.
        /// </summary>
        private static void OnSaveButtonVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast and null check skip any object that is not this control type, which
            // could not hold a SaveButton.
            DefaultPageActionsUserControl buttons = d as DefaultPageActionsUserControl;
            if (buttons != null)
            {
                // The new value arrives boxed as object, and the cast unboxes it back to
                // Visibility.
                buttons.SaveButton.Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// Gets/sets the Visibility of the save button.
        /// </summary>
        public Visibility SaveButtonVisibility
        {
            // Bindings, styles and animations call SetValue directly and bypass this wrapper, so
            // any work done on a change belongs in the callback, not here.
            get { return (Visibility)GetValue(SaveButtonVisibilityProperty); }
            set { SetValue(SaveButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Identifies the PrintButtonVisibility dependency property
        /// </summary>
        public static readonly DependencyProperty PrintButtonVisibilityProperty =
            DependencyProperty.Register(
                "PrintButtonVisibility",
                typeof(Visibility),
                typeof(DefaultPageActionsUserControl),
                new PropertyMetadata(Visibility.Visible, OnPrintButtonVisibilityChanged));

        /// <summary>
        /// Same pattern as the save button callback, applied to PrintButton.
        /// </summary>
        private static void OnPrintButtonVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DefaultPageActionsUserControl buttons = d as DefaultPageActionsUserControl;
            if (buttons != null)
            {
                buttons.PrintButton.Visibility = (Visibility)e.NewValue;
            }
        }

        /// <summary>
        /// Gets/sets the Visibility of the print button.
        /// </summary>
        public Visibility PrintButtonVisibility
        {
            get { return (Visibility)GetValue(PrintButtonVisibilityProperty); }
            set { SetValue(PrintButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Identifies the QuickPrintToolTip dependency property
        /// </summary>
        public static readonly DependencyProperty QuickPrintToolTipProperty =
            DependencyProperty.Register(
                "QuickPrintToolTip",
                typeof(string),
                typeof(DefaultPageActionsUserControl),
                new PropertyMetadata(OnQuickPrintToolTipChanged));

        /// <summary>
        /// The metadata gives no default, so the property starts as null, and the first non-null
        /// assignment is what triggers this callback.
        /// </summary>
        private static void OnQuickPrintToolTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var buttons = d as DefaultPageActionsUserControl;
            if (buttons != null)
            {
                // Setting the property back to null assigns null here, which removes the tooltip
                // from the image.
                buttons.QuickPrintImage.ToolTip = (string)e.NewValue;
            }
        }

        /// <summary>
        /// Gets/sets the tooltip of the quick print image.
        /// </summary>
        public string QuickPrintToolTip
        {
            get { return ((string)GetValue(QuickPrintToolTipProperty)); }
            set { SetValue(QuickPrintToolTipProperty, value); }
        }

        /// <summary>
        /// Identifies the NextPage dependency property
        /// </summary>
        public static readonly DependencyProperty NextPageProperty =
            DependencyProperty.Register(
                "NextPage",
                typeof(Guid),
                typeof(DefaultPageActionsUserControl),
                new PropertyMetadata(Guid.Empty, OnNextPageChanged));

        private static void OnNextPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Gets/sets the id of the next page.
        /// </summary>
        public Guid NextPage
        {
            get { return ((Guid)GetValue(NextPageProperty)); }
            set { SetValue(NextPageProperty, value); }
        }

        // Handles mouse entering the save button
        private void SaveButton_OnMouseEnter(object sender, MouseEventArgs e)
        {
            // Both animations run for 200 ms from the label's current opacity, one towards 3 and
            // one towards 8.
            DoubleAnimation arrowAnim = new DoubleAnimation(3, TimeSpan.FromMilliseconds(200));
            DoubleAnimation anim2 = new DoubleAnimation(8, TimeSpan.FromMilliseconds(200));

            HoverLabel.BeginAnimation(UIElement.OpacityProperty, arrowAnim);
            // With the default SnapshotAndReplace handoff, this second call on the same property
            // replaces the first animation, starting from a snapshot of its current value, so the
            // label's opacity heads towards 8.
            HoverLabel.BeginAnimation(UIElement.OpacityProperty, anim2);
        }
    }
}
