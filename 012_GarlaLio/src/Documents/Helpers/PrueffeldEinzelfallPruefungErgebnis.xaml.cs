using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for PrueffeldEinzelfallPruefungErgebnis.xaml
    /// </summary>
    public partial class PrueffeldEinzelfallPruefungErgebnis : UserControl
    {
        #region Custom Event

        /// <summary>
        /// Defines the <see cref="ValueChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged",
                                             RoutingStrategy.Bubble,
                                             typeof(RoutedPropertyChangedEventHandler<bool>),
                                             typeof(PrueffeldEinzelfallPruefungErgebnis));

        /// <summary>
        /// An event that is raised when the value changes.
        /// Provides the old and new values.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<bool> ValueChanged 
        {
            // Handlers go into the WPF routed-event store rather than a CLR delegate field, so
            // handlers attached in XAML and with += land in the same list.
            add
            {
                AddHandler(ValueChangedEvent, value);
            }
            remove
            {
                RemoveHandler(ValueChangedEvent, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="ValueChanged"/> routed event.
        /// </summary>
        /// <param name="args">Arguments associated with this routed event.</param>
        protected void OnValueChanged(RoutedPropertyChangedEventArgs<bool> args)
        {
            // The args must have RoutedEvent set to ValueChangedEvent before this call. WPF
            // refuses to raise args whose RoutedEvent is null. The event bubbles up from this
            // control to its ancestors.
            this.RaiseEvent(args);
        }

        #endregion


        public PrueffeldEinzelfallPruefungErgebnis()
        {
            // The named XAML elements, such as ResultRichTextBox, stay null until this call has
            // run.
            this.InitializeComponent();
        }

        protected void ResultFeststellungen_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
