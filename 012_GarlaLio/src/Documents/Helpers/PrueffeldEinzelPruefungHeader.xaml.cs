/*
 * Exposes a string dependency property on the control and copies each new value into the
 * StatusTextBlock from its markup. Setting the property, from code or a binding, goes through
 * SetValue, which runs the registered change callback. That callback is the only place the text
 * block is written.
 */
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using static Holders.TextTable;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for PrueffeldEinzelPruefungHeader.xaml
    /// </summary>
    public partial class PrueffeldEinzelPruefungHeader : UserControl, IComponentConnector
    {
        public PrueffeldEinzelPruefungHeader()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The metadata callback keeps the text block in sync, and WPF calls it only when the
        /// stored value actually changes.
        /// </summary>
        public static readonly DependencyProperty HeaderPruefungshandlungProperty = DependencyProperty.Register(
            _("CA7025C1", 736),
            typeof(string),
            typeof(PrueffeldEinzelPruefungHeader),
            new PropertyMetadata(OnHeaderPruefungshandlungChanged)
            );

        private static void OnHeaderPruefungshandlungChanged(DependencyObject property, DependencyPropertyChangedEventArgs args)
        {
            PrueffeldEinzelPruefungHeader owner = property as PrueffeldEinzelPruefungHeader;

            owner.StatusTextBlock.Text = (string)args.NewValue;
        }

        public string HeaderPruefungshandlung
        {
            get { return (string)this.GetValue(HeaderPruefungshandlungProperty); }
            set { this.SetValue(HeaderPruefungshandlungProperty, value); }
        }
    }
}
