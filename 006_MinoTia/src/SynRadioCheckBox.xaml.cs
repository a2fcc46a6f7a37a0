/*
 * A WPF user control that toggles a checked state when clicked, draws a check mark, and acts like
 * a radio button when GroupName is set by unchecking peers with the same group name. Its
 * dependency properties each have a change callback that pushes the new value onto named XAML
 * parts (Box, BoxContent, CheckedMark, BoxText). Those callbacks do not run for default values, so
 * the constructor applies some defaults by hand. A click flows through UserControl_MouseDown, then
 * the IsChecked callback (mark, group peers, IsCheckedChangedEvent), then OnValueChanged (IsDirty,
 * ValueChanged). Changes to the mark's visibility are mirrored into the UI Automation item status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MinoTia
{
    /// <summary>
    /// Interaction logic for SynRadioCheckBox.xaml
    /// </summary>
    [System.Windows.Markup.ContentProperty("Text")]
    public partial class SynRadioCheckBox
    {
        /// <summary>
        /// Plain field kept in step with the HighLightingColor dependency property by
        /// HighLightingColorChanged. It starts as LightBlue to match that property's default,
        /// because the callback does not run for the default.
        /// </summary>
        public System.Windows.Media.Brush highLightingColor = System.Windows.Media.Brushes.LightBlue;

        #region [ Constructors ]

        /// <summary>
        /// InitializeComponent has to run first, because the named parts used in every callback
        /// only exist after it.
        /// </summary>
        public SynRadioCheckBox()
        {
            InitializeComponent();
            // Hooks the mark's visibility so the automation status follows the checked state,
            // which OnIsCheckedChanged shows through the mark's Visibility.
            CheckedMark.IsVisibleChanged += new DependencyPropertyChangedEventHandler(Checked_IsVisibleChanged);
            // The change callbacks do not run for default values, so the box's defaults are applied here.
            Box.BorderBrush = OuterBorderColor;
            BoxContent.BorderBrush = InnerBorderColor;
            CheckedMark.Stroke = CheckedColor;
            // Only the five values set here are pushed at construction. The font, background,
            // Orientation, Theme and BoxStyle parts keep whatever the XAML gives them until their
            // property is set.
            Box.MinHeight = Box.MinWidth = BoxMinSize;
            Box.MaxHeight = Box.MaxWidth = BoxMaxSize;
        }

        #endregion

        #region [ Dependency Properties ]


        /// <summary>
        /// Lets a XAML attribute string fill this list through Xaml2ListConverter. It is a plain
        /// CLR property with no change notification and stays null until set.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Xaml2ListConverter))]
        public List<String> DependsOn { get; set; }

        /// <summary>
        /// False both when DependsOn is null and when it is an empty list, so callers need no
        /// separate null check.
        /// </summary>
        public bool IsDependent
        {
            get { return (DependsOn == null ? false : DependsOn.Count > 0); }
        }


        /// <summary>
        /// Not a dependency property: the value lives only in BoxText.Text, so it can't be a
        /// binding target. ContentProperty("Text") routes inner XAML content here.
        /// </summary>
        public string Text
        {
            get { return BoxText.Text; }
            set { BoxText.Text = value;
                  // Hidden rather than Collapsed, so an empty label still reserves its space and
                  // the box doesn't shift when text is added.
                  if (BoxText.Text == String.Empty)
                  { BoxText.Visibility = Visibility.Hidden; }
                  else
                  { BoxText.Visibility = Visibility.Visible; }
            }
        }



        public static readonly DependencyProperty HighLightingColorProperty =
            DependencyProperty.Register("HighLightingColor", typeof(System.Windows.Media.Brush),
                typeof(SynRadioCheckBox), new PropertyMetadata(System.Windows.Media.Brushes.LightBlue, HighLightingColorChanged));

        /// <summary>
        /// Only copies the new brush into the field. Nothing on the visual parts changes here.
        /// </summary>
        private static void HighLightingColorChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var rcb = (SynRadioCheckBox)property;
            rcb.highLightingColor = (System.Windows.Media.Brush)args.NewValue;
        }




        public Brush HighLightingColor
        {
            get { return (Brush)GetValue(HighLightingColorProperty); }
            set { SetValue(HighLightingColorProperty, value); }
        }


        /// <summary>
        /// Default Horizontal, but its callback doesn't run at construction, so the initial dock
        /// layout is whatever the XAML defines.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(System.Windows.Controls.Orientation), typeof(SynRadioCheckBox),
                new PropertyMetadata(System.Windows.Controls.Orientation.Horizontal, OrientationChanged));

        /// <summary>
        /// Rearranges the label and box inside their DockPanel. Horizontal puts the text left and
        /// the box right. Any other value stacks the text above the box.
        /// </summary>
        private static void OrientationChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            SynRadioCheckBox rcb = (SynRadioCheckBox)property;

            // Anything not Horizontal, that is Vertical, takes the else branch.
            if ((System.Windows.Controls.Orientation)args.NewValue == System.Windows.Controls.Orientation.Horizontal)
            {
                // The text docks left and is pushed right, against the box.
                DockPanel.SetDock(rcb.BoxText, Dock.Left);
                rcb.BoxText.HorizontalAlignment = HorizontalAlignment.Right;
                rcb.BoxText.VerticalAlignment = VerticalAlignment.Center;

                DockPanel.SetDock(rcb.Box, Dock.Right);
                rcb.Box.HorizontalAlignment = HorizontalAlignment.Right;
                rcb.Box.VerticalAlignment = VerticalAlignment.Center;
            }
            else
            {
                // Vertical: the text sits on top, bottom-aligned, and the box sits under it,
                // top-aligned, so the two meet in the middle.
                DockPanel.SetDock(rcb.BoxText, Dock.Top);
                rcb.BoxText.HorizontalAlignment = HorizontalAlignment.Center;
                rcb.BoxText.VerticalAlignment = VerticalAlignment.Bottom;

                DockPanel.SetDock(rcb.Box, Dock.Bottom);
                rcb.Box.HorizontalAlignment = HorizontalAlignment.Center;
                rcb.Box.VerticalAlignment = VerticalAlignment.Top;
            }
        }

        public System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Outer border of the box. The default Blue is also applied in the constructor.
        /// </summary>
        public static readonly DependencyProperty OuterBorderColorProperty =
            DependencyProperty.Register("OuterBorderColor", typeof(System.Windows.Media.Brush),
                typeof(SynRadioCheckBox), new PropertyMetadata(System.Windows.Media.Brushes.Blue, OuterBorderColorChanged));






        /// <summary>
        /// Brushes given to the parts are applied when changed; the constructor applies the Blue and
        /// LightBlue defaults.
        /// </summary>
        private static void OuterBorderColorChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            SynRadioCheckBox rcb = (SynRadioCheckBox)property;
            rcb.Box.BorderBrush = (System.Windows.Media.Brush)args.NewValue;
        }

        public Brush OuterBorderColor
        {
            get { return (Brush)GetValue(OuterBorderColorProperty); }
            set { SetValue(OuterBorderColorProperty, value); }
        }


        /// <summary>
        /// Border of the inner content area. The default LightBlue is also applied in the
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty InnerBorderColorProperty =
            DependencyProperty.Register("InnerBorderColor", typeof(System.Windows.Media.Brush),
                typeof(SynRadioCheckBox), new PropertyMetadata(System.Windows.Media.Brushes.LightBlue, InnerBorderColorChanged));






        /// <summary>
        /// Writes to BoxContent, not Box, so the outer and inner borders can be colored
        /// independently.
        /// </summary>
        private static void InnerBorderColorChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            SynRadioCheckBox rcb = (SynRadioCheckBox)property;
            rcb.BoxContent.BorderBrush = (System.Windows.Media.Brush)args.NewValue;
        }

        public Brush InnerBorderColor
        {
            get { return (Brush)GetValue(InnerBorderColorProperty); }
            set { SetValue(InnerBorderColorProperty, value); }
        }




        /// <summary>
        /// Default null. The callback doesn't run for it, so BoxContent keeps its XAML background
        /// until this is set, and setting null later clears it.
        /// </summary>
        public static readonly DependencyProperty InnerBorderBackgroundColorProperty =
            DependencyProperty.Register("InnerBorderBackgroundColor", typeof(System.Windows.Media.Brush),
                typeof(SynRadioCheckBox), new PropertyMetadata(null, InnerBorderBackgroundColorChanged));


        private static void InnerBorderBackgroundColorChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            SynRadioCheckBox rcb = (SynRadioCheckBox)property;
            rcb.BoxContent.Background = (System.Windows.Media.Brush)args.NewValue;
        }


        public Brush InnerBorderBackgroundColor
        {
            get { return (Brush)GetValue(InnerBorderBackgroundColorProperty); }
            set { SetValue(InnerBorderBackgroundColorProperty, value); }
        }




        /// <summary>
        /// Colors the check mark's stroke. The default LightBlue is also applied in the
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty CheckedColorProperty =
            DependencyProperty.Register("CheckedColor", typeof(System.Windows.Media.Brush),
                typeof(SynRadioCheckBox), new PropertyMetadata(System.Windows.Media.Brushes.LightBlue, CheckedColorChanged));

        private static void CheckedColorChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            SynRadioCheckBox rcb = (SynRadioCheckBox)property;
            rcb.CheckedMark.Stroke = (System.Windows.Media.Brush)args.NewValue;
        }




        public Brush CheckedColor
        {
            get { return (Brush)GetValue(CheckedColorProperty); }
            set { SetValue(CheckedColorProperty, value); }
        }













        /// <summary>
        /// Identifies the <see cref="IsDirty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDirtyProperty =
            DependencyProperty.Register(
                "IsDirty",
                typeof(bool),
                typeof(SynRadioCheckBox),
                new UIPropertyMetadata(false)
                );

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SynRadioCheckBox"/> is dirty.
        /// </summary>
        /// <value>
        ///     <c>True</c> if dirty; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirty
        {
            // Set to true by OnValueChanged on user clicks. Nothing in this class sets it back to
            // false.
            get { return (bool)GetValue(IsDirtyProperty); }
            set { SetValue(IsDirtyProperty, value); }
        }


        /// <summary>
        /// Identifies the <see cref="IsChecked"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(
                "IsChecked",
                typeof(bool),
                typeof(SynRadioCheckBox),
                new PropertyMetadata(
                    false,
                    OnIsCheckedChanged)
                );
        /// <summary>
        /// WPF calls this only when the effective value changes, so setting the same value twice
        /// does nothing. A change to true shows the mark and unchecks group peers. A change to
        /// false only hides the mark. Either way, IsCheckedChangedEvent is raised afterwards.
        /// </summary>
        private static void OnIsCheckedChanged(DependencyObject property,
            DependencyPropertyChangedEventArgs args)
        {

            var changedRadioCheckBox = (SynRadioCheckBox)property;
            if (changedRadioCheckBox.IsChecked == true)
            {
                changedRadioCheckBox.CheckedMark.Visibility = Visibility.Visible;
                // The group search starts from the logical parent, so peers must share an ancestor
                // reachable this way.
                DependencyObject parent = changedRadioCheckBox.Parent;
                // When the box sits directly in a Border or StackPanel, the search climbs one more
                // level so peers in sibling containers are also found. If that climb yields null,
                // it falls back to the direct parent.
                if (parent as System.Windows.Controls.Border != null || parent as System.Windows.Controls.StackPanel != null)
                {
                    parent = UIHelper.GetParentObject(parent);
                    if (parent == null) parent = changedRadioCheckBox.Parent;
                }

                // Boxes with an empty GroupName never match. A box without a group therefore
                // clears nobody and is never cleared by others, which keeps it a plain check box.
                foreach (var rcb in UIHelper.FindChildren<SynRadioCheckBox>(parent)
                    .Where(rcb => !string.IsNullOrEmpty(rcb.GroupName) && rcb.GroupName == changedRadioCheckBox.GroupName))
                {
                    // Setting a peer to false re-enters this callback for that peer, which hides
                    // its mark and raises its own IsCheckedChangedEvent but skips the search.
                    // Example: in group "A", B is checked and C is set true, so B becomes false.
                    // B's ValueChanged is not raised and B's IsDirty is not set.
                    if (rcb != changedRadioCheckBox) { rcb.IsChecked = false; }
                }


            }
            else
            {
                // Hiding the mark triggers Checked_IsVisibleChanged, which updates the automation
                // status.
                changedRadioCheckBox.CheckedMark.Visibility = Visibility.Hidden;
            }
            // Raised for programmatic changes and for peers cleared by a group as well, unlike
            // ValueChanged, which only user clicks raise.
            changedRadioCheckBox.RaiseEvent(new RoutedEventArgs(IsCheckedChangedEvent));
        }



        /// <summary>
        /// Gets a value indicating whether this instance is checked.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        ///     <c>True</c> if checked; otheriwse <c>false</c>
        /// </returns>
        public static bool GetIsChecked(UIElement element)
        {
            // Static accessor pair in the attached-property style. It reads IsCheckedProperty from
            // any element, and the cast assumes a bool value.
            return (bool)element.GetValue(IsCheckedProperty);
        }
        /// <summary>
        /// Sets a value indicating whether this instance is checked.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value"><c>True</c> if checked; otherwise <c>false</c>.</param>
        public static void SetIsChecked(UIElement element, bool value)
        {
            // On a SynRadioCheckBox this runs the same change callback as the instance setter.
            element.SetValue(IsCheckedProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SynRadioCheckBox"/> is checked.
        /// </summary>
        /// <value>
        ///     <c>True</c> if checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }


        /// <summary>
        /// Empty by default, which keeps a box out of any group.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register(
            "GroupName", typeof(string), typeof(SynRadioCheckBox), new PropertyMetadata(string.Empty, OnGroupNameChanged));
        /// <summary>
        /// Empty callback: changing GroupName doesn't re-check exclusivity. Two checked boxes
        /// joined to one group both stay checked until one of them is next set to true.
        /// </summary>
        private static void OnGroupNameChanged(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
        }


        /// <summary>
        /// Gets or sets the name of the GroupName property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }



        /// <summary>
        /// The Box* font properties style only BoxText, not the control's own font properties.
        /// Their defaults are not pushed at construction, so a getter can report a default while
        /// BoxText still shows its XAML or inherited value.
        /// </summary>
        public static readonly DependencyProperty BoxFontColorProperty =
            DependencyProperty.Register("BoxFontColor", typeof(System.Windows.Media.Brush), typeof(SynRadioCheckBox),
                new PropertyMetadata(System.Windows.Media.Brushes.Black, OnBoxFontColorChanged));


        private static void OnBoxFontColorChanged(
          DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.BoxText.Foreground = (System.Windows.Media.Brush)args.NewValue;
        }



        public Brush BoxFontColor
        {
            get { return (Brush)GetValue(BoxFontColorProperty); }
            set { SetValue(BoxFontColorProperty, value); }
        }
        /// <summary>
        /// Identifies the BoxFontWeightProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxFontWeightProperty =
            DependencyProperty.Register(
                "BoxFontWeight",
                typeof(FontWeight),
                typeof(SynRadioCheckBox),
                new PropertyMetadata(FontWeights.Normal, OnBoxFontWeightChanged));

        /// <summary>
        /// Applies the weight only to the label.
        /// </summary>
        private static void OnBoxFontWeightChanged(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.BoxText.FontWeight = (FontWeight)args.NewValue;
        }



        /// <summary>
        /// Font Weight of the BoxFont
        /// </summary>
        public FontWeight BoxFontWeight
        {
            get { return (FontWeight)GetValue(BoxFontWeightProperty); }
            set { SetValue(BoxFontWeightProperty, value); }
        }

        /// <summary>
        /// Identifies the BoxFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxFontStyleProperty =
            DependencyProperty.Register(
                "BoxFontStyle",
                typeof(FontStyle),
                typeof(SynRadioCheckBox),
                new PropertyMetadata(FontStyles.Normal, OnBoxFontStyleChanged));


        /// <summary>
        /// Applies the style, such as Italic, only to the label.
        /// </summary>
        private static void OnBoxFontStyleChanged(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.BoxText.FontStyle = (FontStyle)args.NewValue;
        }


        /// <summary>
        /// Font Style of the BoxFont
        /// </summary>
        public FontStyle BoxFontStyle
        {
            get { return (FontStyle)GetValue(BoxFontStyleProperty); }
            set { SetValue(BoxFontStyleProperty, value); }
        }

        /// <summary>
        /// Identifies the BoxFontStretchProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxFontStretchProperty =
            DependencyProperty.Register(
                "BoxFontStretch",
                typeof(FontStretch),
                typeof(SynRadioCheckBox),
               new PropertyMetadata(FontStretches.Normal, OnBoxFontStretchChanged));


        /// <summary>
        /// Applies the stretch only to the label.
        /// </summary>
        private static void OnBoxFontStretchChanged(
           DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.BoxText.FontStretch = (FontStretch)args.NewValue;
        }


        /// <summary>
        /// Gets or sets the BoxFont Stretch size.
        /// </summary>
        /// <value>The BoxFont.</value>
        public FontStretch BoxFontStretch
        {
            get { return (FontStretch)GetValue(BoxFontStretchProperty); }
            set { SetValue(BoxFontStretchProperty, value); }
        }

        /// <summary>
        /// Identifies the FontFamilyProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxFontFamilyProperty =
            DependencyProperty.Register(
                "BoxFontFamily",
                typeof(System.Windows.Media.FontFamily),
                typeof(SynRadioCheckBox),
               new PropertyMetadata(new System.Windows.Media.FontFamily("Arial"), OnBoxFontFamilyChanged));



        /// <summary>
        /// Replaces the label's family outright, with no fallback merging.
        /// </summary>
        private static void OnBoxFontFamilyChanged(
          DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.BoxText.FontFamily = (System.Windows.Media.FontFamily)args.NewValue;
        }



        /// <summary>
        /// Gets or sets the BoxFont.
        /// </summary>
        /// <value>The BoxFont.</value>
        public System.Windows.Media.FontFamily BoxFontFamily
        {
            get { return (System.Windows.Media.FontFamily)GetValue(BoxFontFamilyProperty); }
            set { SetValue(BoxFontFamilyProperty, value); }
        }

        /// <summary>
        /// Identifies the FontSizeProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxFontSizeProperty =
            DependencyProperty.Register(
                "BoxFontSize",
                typeof(double),
                typeof(SynRadioCheckBox),
                new PropertyMetadata(10.0, OnBoxFontSizeChanged));



        /// <summary>
        /// Example: with the default 10, BoxFontSize reads 10, but BoxText only gets 10 once the
        /// property has been set to it.
        /// </summary>
        private static void OnBoxFontSizeChanged(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.BoxText.FontSize = (double)args.NewValue;
        }




        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public double BoxFontSize
        {
            get { return (double)GetValue(BoxFontSizeProperty); }
            set { SetValue(BoxFontSizeProperty, value); }
        }

        /// <summary>
        /// Identifies the BoxMaxSizeProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxMaxSizeProperty =
            DependencyProperty.Register(
                "BoxMaxSize",
                typeof(double),
                typeof(SynRadioCheckBox),
                new PropertyMetadata(16.0, OnBoxMaxSizeChanged));



        /// <summary>
        /// Max width and height are always equal, so the box stays square. With min and max both at
        /// the default 16, the box is pinned at 16 by 16. If this is set below
        /// BoxMinSize, the min wins in WPF layout.
        /// </summary>
        private static void OnBoxMaxSizeChanged(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
             var checkbox = (SynRadioCheckBox)property;
             checkbox.Box.MaxHeight = (double)args.NewValue;
             checkbox.Box.MaxWidth = (double)args.NewValue;
         }





        /// <summary>
        /// Gets or sets the size of the max BoxSize.
        /// </summary>
        /// <value>The size of the max Box.</value>
        public double BoxMaxSize
        {
            get { return (double)GetValue(BoxMaxSizeProperty); }
            set { SetValue(BoxMaxSizeProperty, value); }
        }



        /// <summary>
        /// Identifies the BoxMinSizeProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxMinSizeProperty =
            DependencyProperty.Register(
                "BoxMinSize",
                typeof(double),
                typeof(SynRadioCheckBox),
                new PropertyMetadata(16.0, OnBoxMinSizeChanged));



        /// <summary>
        /// Width and height get the same minimum, so the box stays square from below just as
        /// BoxMaxSize keeps it square from above.
        /// </summary>
        private static void OnBoxMinSizeChanged(
           DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.Box.MinHeight = (double)args.NewValue;
            checkbox.Box.MinWidth = (double)args.NewValue;
        }




        /// <summary>
        /// Gets or sets the size of the Min BoxSize.
        /// </summary>
        /// <value>The size of the Min BoxSize.</value>
        public double BoxMinSize
        {
            get { return (double)GetValue(BoxMinSizeProperty); }
            set { SetValue(BoxMinSizeProperty, value); }
        }

        /// <summary>
        /// Identifies the BoxStyleProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty BoxStyleProperty =
            DependencyProperty.Register(
                "BoxStyle",
                typeof(Style),
                typeof(SynRadioCheckBox),
                new PropertyMetadata(new Style(), OnBoxStyleChanged));



        /// <summary>
        /// Replaces Box's whole style, so any style Box had from XAML is dropped.
        /// </summary>
        private static void OnBoxStyleChanged(
           DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var checkbox = (SynRadioCheckBox)property;
            checkbox.Box.Style = (Style)args.NewValue;
        }



        /// <summary>
        /// Gets or sets the Box Style.
        /// </summary>
        /// <value>The style.</value>
        public Style BoxStyle
        {
            get { return (Style)GetValue(BoxStyleProperty); }
            set { SetValue(BoxStyleProperty, value); }
        }


        /// <summary>
        /// Identifies the <see cref="Theme"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.Register("Theme", typeof(theme), typeof(SynRadioCheckBox),
                new PropertyMetadata(theme.Normal, OnThemeChanged));

        /// <summary>
        /// Swaps the control's own Style for one looked up by key in its local Resources only.
        /// Small maps to the key "SynRadioCheckBoxStyle", not "Small". A missing key makes the
        /// indexer return null, which clears the style. The default Normal isn't applied at
        /// construction, only on a later change back to Normal.
        /// </summary>
        private static void OnThemeChanged(
            DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            var textBox = (SynRadioCheckBox)property;
            switch ((theme)args.NewValue)
            {
                case theme.Small:
                    textBox.Style = (System.Windows.Style)textBox.Resources["SynRadioCheckBoxStyle"];
                    break;

                case theme.Normal:
                    textBox.Style = (System.Windows.Style)textBox.Resources["Normal"];
                    break;

                case theme.Large:
                    textBox.Style = (System.Windows.Style)textBox.Resources["Large"];
                    break;

            }

        }


        /// <summary>
        /// Sizes selectable through Theme. Each one maps to a resource key in OnThemeChanged.
        /// </summary>
        public enum theme
        {
            Small,
            Normal,
            Large
        }

        /// <summary>
        /// Gets or sets the Theme.
        /// </summary>
        /// <value>The theme.</value>
        [DesignOnly(true)]
        public theme Theme
        {
            get { return (SynRadioCheckBox.theme)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }



        /// <summary>
        /// Identifies the <see cref="IsYesOption"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsYesOptionProperty =
            DependencyProperty.Register("IsYesOption", typeof(bool), typeof(SynRadioCheckBox),
                new UIPropertyMetadata(true));

        public bool IsYesOption
        {
            get { return (bool)GetValue(IsYesOptionProperty); }
            set { SetValue(IsYesOptionProperty, value); }
        }


        #endregion

        #region [ Events ]

        #region "ValueChanged"


        /// <summary>
        /// Routed ValueChanged event that bubbles, backed by the AddHandler and RemoveHandler calls
        /// below. It is raised only from OnValueChanged.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> ValueChanged
        {
            add { this.AddHandler(ValueChangedEvent, value); }
            remove { this.RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// Identifies the ValueChanged routed event.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<bool>),
            typeof(SynRadioCheckBox));

        /// <summary>
        /// Raises the <see cref="E:ValueChanged"/> event.
        /// </summary>
        /// <param name="args">The <see cref="RoutedPropertyChangedEventArgs&lt;System.Boolean&gt;"/> instance containing the event data.</param>
        protected void OnValueChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            // Set before raising so handlers already see IsDirty as true.
            IsDirty = true;
            this.RaiseEvent(args);

        }


        #endregion


        #endregion

        #region [ EventHandlers ]


        #endregion



        #region [ Event Handlers ]


        /// <summary>
        /// IsVisible also follows ancestors, so this runs when the whole control is shown or hidden
        /// as well as when the mark toggles. bool.ToString writes "True" or "False" as the
        /// ItemStatus.
        /// </summary>
        private void Checked_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            System.Windows.Automation.AutomationProperties.SetItemStatus(this, this.IsChecked.ToString());
        }

        private void SynRadioCheckBox_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Shows the current automation status string, "True" or "False" once the mark's
            // visibility has changed, in a SynMessageBox.
            SynMessageBox.Show(AutomationProperties.GetItemStatus(this));
        }

        /// <summary>
        /// Every mouse down this handler receives flips the state. Clicking a box that is already
        /// checked in a group unchecks it, so a group can end with no box checked.
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {

            bool oldValue = this.IsChecked;
            // isCantSay is simply the inverse of oldValue, the value being switched to. Example:
            // oldValue false gives isCantSay true, IsChecked becomes true, and the event args are
            // (false, true).
            bool isCantSay = (oldValue == true ? false : true);
            // Setting IsChecked runs OnIsCheckedChanged synchronously, so group peers are cleared
            // and IsCheckedChangedEvent is raised before ValueChanged fires below.
            this.IsChecked = (this.IsChecked == true ? false : true);

            OnValueChanged
                    (new RoutedPropertyChangedEventArgs<bool>
                     (oldValue, isCantSay, ValueChangedEvent));
        }

        /// <summary>
        /// Only Box is dimmed, to 0.2 opacity, when disabled. BoxText keeps its full opacity.
        /// </summary>
        private void UserControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEnabled == true)
            {
                this.Box.Opacity = 1;
            }
            else
            {
                this.Box.Opacity = .2;
            }
        }




        #endregion


    
    }



}
