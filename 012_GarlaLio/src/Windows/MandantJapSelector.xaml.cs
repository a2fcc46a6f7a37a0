/*
 * A control that offers a Mandant and a Jahresabschluss through two combo boxes. Both item lists
 * are dependency properties, while the Selected properties read and write each combo box's
 * SelectedItem directly. Only Mandant changes raise an event; a change of Jahresabschluss raises
 * nothing here. The event's backing delegate is updated with a lock-free compare-exchange loop.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;



namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for MandantJapSelector.xaml
    /// </summary>
    public partial class MandantJapSelector : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the value is null until something sets it.
        /// </summary>
        public static DependencyProperty MandantItemsProperty =
            DependencyProperty.Register("MandantItems", typeof(IEnumerable<Mandant>), typeof(MandantJapSelector));

        public static readonly DependencyProperty JahresabschlussItemsProperty =
            DependencyProperty.Register("JahresabschlussItems", typeof(IEnumerable<Jahresabschluss>),
                typeof(MandantJapSelector));

        public Mandant SelectedMandant
        {
            // Null when nothing is selected or the item is not a Mandant.
            get { return MandantComboBox.SelectedItem as Mandant; }
            set { MandantComboBox.SelectedItem = value; }
        }

        public Jahresabschluss SelectedJahresabschluss
        {
            get { return JahresabschlussComboBox.SelectedItem as Jahresabschluss; }
            set { JahresabschlussComboBox.SelectedItem = value; }
        }

        public IEnumerable<Mandant> MandantItems
        {
            get { return (IEnumerable<Mandant>)GetValue(MandantItemsProperty); }
            set { SetValue(MandantItemsProperty, value); }
        }

        public IEnumerable<Jahresabschluss> JahresabschlussItems
        {
            get { return (IEnumerable<Jahresabschluss>)GetValue(JahresabschlussItemsProperty); }
            set { SetValue(JahresabschlussItemsProperty, value); }
        }

        /// <summary>
        /// Backing delegate for MandantChangedEventHandler; null while no one is subscribed.
        /// </summary>
        private EventHandler<EventArgs<Mandant>> _mandantChangedHandler;

        public MandantJapSelector()
        {
            InitializeComponent();
        }

        private void MandantSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_mandantChangedHandler != null)
            {
                // The `as` cast yields null when the selection is cleared, so handlers must accept
                // a null Mandant.
                var selectedMantant = MandantComboBox.SelectedItem as Mandant;
                _mandantChangedHandler(this, new EventArgs<Mandant>(selectedMantant));
            }
        }

        public event EventHandler<EventArgs<Mandant>> MandantChangedEventHandler
        {
            add
            {
                // Retry loop: combine onto the last seen value, then CompareExchange. If another
                // thread changed the field in between, the call returns that newer value, it
                // differs from _oldHandler, and the loop retries with it. For example, with two
                // concurrent adds one wins the first round and the other re-combines onto the
                // winner's result.
                EventHandler<EventArgs<Mandant>> _handler = _mandantChangedHandler;
                EventHandler<EventArgs<Mandant>> _oldHandler;
                do
                {
                    _oldHandler = _handler;
                    EventHandler<EventArgs<Mandant>> _newHandler = (EventHandler<EventArgs<Mandant>>)
                        Delegate.Combine(_oldHandler, value);
                    _handler = System.Threading.Interlocked.CompareExchange(ref _mandantChangedHandler, _newHandler, _oldHandler);
                } while (_handler != _oldHandler);
            }
            remove
            {
                EventHandler<EventArgs<Mandant>> _handler = _mandantChangedHandler;
                EventHandler<EventArgs<Mandant>> _oldHandler;
                do
                {
                    _oldHandler = _handler;
                    EventHandler<EventArgs<Mandant>> _newHandler = (EventHandler<EventArgs<Mandant>>)
                        Delegate.Remove(_oldHandler, value);
                    _handler = System.Threading.Interlocked.CompareExchange(ref _mandantChangedHandler, _newHandler, _oldHandler);
                } while (_handler != _oldHandler);
            }
        }
    }
}
