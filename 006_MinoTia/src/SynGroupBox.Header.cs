using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace MinoTia
{
    /// <summary>
    /// The header, folding and state members pages set on a group box.
    /// </summary>
    public partial class SynGroupBox
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(SynGroupBox), new PropertyMetadata(null, OnHeaderChanged));

        public static readonly DependencyProperty HeaderFontSizeProperty = DependencyProperty.Register(
            "HeaderFontSize", typeof(double), typeof(SynGroupBox), new PropertyMetadata(SystemFonts.MessageFontSize));

        public static readonly DependencyProperty HeaderStyleProperty = DependencyProperty.Register(
            "HeaderStyle", typeof(Style), typeof(SynGroupBox), new PropertyMetadata(null));

        public static readonly DependencyProperty IsUnfoldedProperty = DependencyProperty.Register(
            "IsUnfolded", typeof(bool), typeof(SynGroupBox), new PropertyMetadata(true, OnIsUnfoldedChanged));

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", typeof(bool), typeof(SynGroupBox), new PropertyMetadata(false));

        public static readonly DependencyProperty RiskValueProperty = DependencyProperty.Register(
            "RiskValue", typeof(double), typeof(SynGroupBox), new PropertyMetadata(0.0));

        public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register(
            "TitleText", typeof(string), typeof(SynGroupBox), new PropertyMetadata(null));

        /// <summary>
        /// Header above the content, in a header font size; a group box with a header is laid
        /// out as header over content.
        /// </summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public double HeaderFontSize
        {
            get { return (double)GetValue(HeaderFontSizeProperty); }
            set { SetValue(HeaderFontSizeProperty, value); }
        }

        /// <summary>Style of the control that shows the header.</summary>
        public Style HeaderStyle
        {
            get { return (Style)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        /// <summary>Whether the content is shown; a folded box shows only its header.</summary>
        public bool IsUnfolded
        {
            get { return (bool)GetValue(IsUnfoldedProperty); }
            set { SetValue(IsUnfoldedProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public double RiskValue
        {
            get { return (double)GetValue(RiskValueProperty); }
            set { SetValue(RiskValueProperty, value); }
        }

        public string TitleText
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }

        private static ControlTemplate headerTemplate;

        /// <summary>
        /// Header over content: the header in a ContentControl with the header font size and
        /// style, the content beneath, shown while the box is unfolded.
        /// </summary>
        private static ControlTemplate HeaderTemplate
        {
            get
            {
                if (headerTemplate == null)
                {
                    var panel = new FrameworkElementFactory(typeof(DockPanel));

                    var header = new FrameworkElementFactory(typeof(ContentControl));
                    header.SetValue(DockPanel.DockProperty, Dock.Top);
                    header.SetValue(ContentControl.ContentProperty, new TemplateBindingExtension(HeaderProperty));
                    header.SetValue(Control.FontSizeProperty, new TemplateBindingExtension(HeaderFontSizeProperty));
                    header.SetValue(FrameworkElement.StyleProperty, new TemplateBindingExtension(HeaderStyleProperty));
                    panel.AppendChild(header);

                    var content = new FrameworkElementFactory(typeof(ContentPresenter));
                    content.SetBinding(UIElement.VisibilityProperty, new Binding("IsUnfolded")
                    {
                        RelativeSource = RelativeSource.TemplatedParent,
                        Converter = new BooleanToVisibilityConverter()
                    });
                    panel.AppendChild(content);

                    headerTemplate = new ControlTemplate(typeof(SynGroupBox)) { VisualTree = panel };
                    headerTemplate.Seal();
                }
                return headerTemplate;
            }
        }

        private static void OnHeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (SynGroupBox)d;
            if (e.NewValue != null && box.Template != HeaderTemplate)
                box.Template = HeaderTemplate;
        }

        /// <summary>
        /// Without a header the content itself is folded away.
        /// </summary>
        private static void OnIsUnfoldedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (SynGroupBox)d;
            var content = box.Content as UIElement;
            if (box.Header == null && content != null)
                content.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Same as CheckHasValue.</summary>
        public void UpdateHasValue()
        {
            CheckHasValue();
        }

        /// <summary>Same as CheckHasValue.</summary>
        public void UpdateState()
        {
            CheckHasValue();
        }

        /// <summary>Same as CheckHasValue, after boxes inside were set by code.</summary>
        public void Update()
        {
            CheckHasValue();
        }

        /// <summary>Same as CheckHasValue.</summary>
        public void CheckCompleted()
        {
            CheckHasValue();
        }

        /// <summary>Reads the value again and hides the box outside its date range.</summary>
        public void Refresh()
        {
            CheckHasValue();
            CollapseIfNotWithinAValidDateRange();
        }

        /// <summary>Unticks every box inside and reads the value again.</summary>
        public void UncheckAll()
        {
            foreach (var radioCheckBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                radioCheckBox.IsChecked = false;
            CheckHasValue();
        }

        /// <summary>Makes every box and text inside read-only.</summary>
        public void SetReadOnly()
        {
            foreach (var radioCheckBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                radioCheckBox.IsReadOnly = true;
            foreach (var textBox in UIHelper.FindLogicalChildren<TextBoxBase>(this))
                textBox.IsReadOnly = true;
        }
    }
}
