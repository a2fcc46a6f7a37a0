/*
 * A button-style information control that opens its text in a separate InformationDisplayWindow
 * when clicked. ValidFrom and ValidTo hide the control outside a date range, and ButtonTemplate
 * restyles the inner InfoButton. The text comes from InformationText, or from ContentProvider when
 * that is null. One static window reference is shared by every instance, so only one window from
 * these controls stays open, and each new one takes over the previous one's size and position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.Converters;
using GarlaLio.Windows;

namespace GarlaLio.Controls
{
    /// <summary>
    /// Interaction logic for InformationDisplay.xaml
    /// </summary>
    public partial class InformationDisplay : UserControl
    {
        public InformationDisplay()
        {
            //Setup Printer with default values.
            WpProperties.SetPrintType(this, PrintType.Paper);

            // The print type is set before InitializeComponent, so it is already in place while
            // the XAML loads.
            InitializeComponent();
        }

        public static readonly DependencyProperty InformationTextProperty = DependencyProperty.Register(
            nameof(InformationText),
            typeof(FlowDocument), 
            typeof(InformationDisplay));
        public static readonly DependencyProperty InformationTitleProperty = DependencyProperty.Register(
            nameof(InformationTitle),
            typeof(string), 
            typeof(InformationDisplay));
        /// <summary>
        /// Defaults to DateTime.MaxValue, so there is no upper bound. A default value never raises
        /// the change callback, so visibility is only computed once ValidTo or ValidFrom is
        /// actually set.
        /// </summary>
        public static readonly DependencyProperty ValidToProperty = DependencyProperty.Register(
            nameof(ValidTo),
            typeof(DateTime),
            typeof(InformationDisplay),
            new PropertyMetadata(DateTime.MaxValue, ValidTo_Changed)
        );

        private static void ValidTo_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var inFormationDisplay = d as InformationDisplay;
            if (inFormationDisplay == null) return;

            // The other bound is read from the control's current value, so setting ValidFrom and
            // ValidTo in either order ends with the same result.
            CalculateVisibility(inFormationDisplay, inFormationDisplay.ValidFrom, (DateTime) e.NewValue);
        }
        /// <summary>
        /// Defaults to DateTime.MinValue, so there is no lower bound unless one is set.
        /// </summary>
        public static readonly DependencyProperty ValidFromProperty = DependencyProperty.Register(
            nameof(ValidFrom),
            typeof(DateTime),
            typeof(InformationDisplay),
            new PropertyMetadata(DateTime.MinValue, ValidFrom_Changed)
        );

        private static void ValidFrom_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var inFormationDisplay = d as InformationDisplay;
            if (inFormationDisplay == null) return;

            CalculateVisibility(inFormationDisplay, (DateTime) e.NewValue, inFormationDisplay.ValidTo);
        }
        public static readonly DependencyProperty ButtonTemplateProperty = DependencyProperty.Register(
            nameof(ButtonTemplate),
            typeof(ControlTemplate),
            typeof(InformationDisplay),
            new PropertyMetadata(
                null,
                ButtonTemplate_Changed
            )
        );

        private static void ButtonTemplate_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var inFormationDisplay = d as InformationDisplay;
            if (inFormationDisplay == null) return;

            var template = e.NewValue as ControlTemplate;
            // Clearing ButtonTemplate to null leaves the template that was last applied on
            // InfoButton.
            if (template == null) return;

            inFormationDisplay.InfoButton.Template = template;
        }
        public static readonly DependencyProperty ContentProviderProperty = DependencyProperty.Register(
            nameof(ContentProvider),
            typeof(Func<FlowDocument>),
            typeof(InformationDisplay),
            new PropertyMetadata(
                null,
                ContentProvider_Changed
            )
        );

        private static void ContentProvider_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public FlowDocument InformationText
        {
            get { return (FlowDocument) GetValue(InformationTextProperty); }
            set { this.SetValue(InformationTextProperty, value); }
        }
        public string InformationTitle
        {
            get { return (string) GetValue(InformationTitleProperty); }
            set { this.SetValue(InformationTitleProperty, value); }
        }
        public DateTime ValidTo
        {
            get { return (DateTime) GetValue(ValidToProperty); }
            set { this.SetValue(ValidToProperty, value); }
        }
        public DateTime ValidFrom
        {
            get { return (DateTime) GetValue(ValidFromProperty); }
            set { this.SetValue(ValidFromProperty, value); }
        }
        public ControlTemplate ButtonTemplate
        {
            get { return (ControlTemplate) GetValue(ButtonTemplateProperty); }
            set { this.SetValue(ButtonTemplateProperty, value); }
        }
        public Func<FlowDocument> ContentProvider
        {
            get { return (Func<FlowDocument>) GetValue(ContentProviderProperty); }
            set { this.SetValue(ContentProviderProperty, value); }
        }

        #region Private Members

        /// <summary>
        /// Static, so every InformationDisplay shares this field. Opening a window from any
        /// instance closes the window opened by any other instance.
        /// </summary>
        private static InformationDisplayWindow _theWindow;

        #endregion

        #region EventHandlers

        /// <summary>
        /// Builds and shows a new information window, carrying over the size and position of the
        /// previous one. It falls back to 800 by 300 and the default placement the first time.
        /// </summary>
        private void Button_OnClick(object sender, RoutedEventArgs e)
        {
            #region Setup Information Display Window
            #region Setup Size / Position

            var size = new Size();
            var point = new Point();
            const int def = 0;

            if (_theWindow != null)
            {
                size.Width = _theWindow.Width;
                size.Height = _theWindow.Height;

                // point.X holds Top and point.Y holds Left. They are written back the same way
                // below, so the window keeps its place.
                point.X = _theWindow.Top;
                point.Y = _theWindow.Left;
            }
            else
            {
                if (size.Width <= def) size.Width = 800;
                if (size.Height <= def) size.Height = 300;

                if (point.X <= def) point.X = 0;
                if (point.Y <= def) point.Y = 0;
            }

            #endregion

            #region Close last Window

            if (_theWindow != null)
            {
                _theWindow.WindowStartupLocation = WindowStartupLocation.Manual;

                // The old window is closed before the content is checked. If the early returns
                // below are taken, no window is left showing.
                _theWindow.Close();
            }

            #endregion

            #region Prepare new Window

            //Create Title
            var title = InformationTitle;
            if (string.IsNullOrEmpty(title)) title = "Information";

            //Get Information Details
            var information = InformationText;

            // InformationText takes priority. ContentProvider is only called when InformationText
            // is null, and it is called again on every click.
            if (information == null)
            {
                if (ContentProvider == null) return;
                information = ContentProvider();
                if (information == null) return;
            }

            var infoWindow = new InformationDisplayWindow();
            infoWindow.InformationText = information;
            infoWindow.Title = title;
            // Setting Visibility shows the window without blocking. Size and position are applied
            // afterwards, to a window that is already visible.
            infoWindow.Visibility = Visibility.Visible;
            infoWindow.Topmost = Properties.Settings.Default.App_BringForwardInfoBox;
            _theWindow = infoWindow;

            #endregion

            #region Reconfigure new Window

            if (size.Width > def)
                if (size.Height > def)
                {
                    _theWindow.Width = size.Width;
                    _theWindow.Height = size.Height;
                }

            // Position is restored only when both Top and Left are above zero. For example, a
            // window left at Top 120, Left 40 reopens there, but one at Left 0 or at a negative
            // Left gets the default placement.
            if (point.X > def)
                if (point.Y > def)
                {
                    _theWindow.Top = point.X;
                    _theWindow.Left = point.Y;
                }

            #endregion

            #endregion
        }

        #endregion

        #region Private Methods

        private static void CalculateVisibility(InformationDisplay informationDisplay, DateTime validFrom, DateTime validTo)
        {
            // Both bounds are inclusive. Hidden keeps the control's layout space, unlike
            // Collapsed. The check runs only when a bound changes, so reaching ValidTo does not
            // hide an already visible control. For example, if ValidFrom is set to tomorrow, the
            // control is hidden straight away.
            informationDisplay.Visibility = validFrom <= DateTime.Now && validTo >= DateTime.Now ? 
                Visibility.Visible
                : Visibility.Hidden;
        }

        #endregion
    }
}
