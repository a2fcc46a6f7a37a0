/*
 * Raises RefreshClicked only when a current Jahresabschluss exists and its IstOrdnung value is
 * missing or below 2. At load, a disabled button is hidden while a Jahresabschluss is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Helpers;

public partial class ZMRefreshButton : UserControl
{
    public ZMRefreshButton()
    {
        InitializeComponent();
    }

    public event EventHandler RefreshClicked;

    private void ZMRefreshButton_OnLoaded(object sender, RoutedEventArgs e)
    {
        if (this.IsEnabled == false)
        {
            if (WpSingleton.Instance.CurrentJahresabschluss is not null)
            {
                this.Visibility = Visibility.Collapsed;
            }
        }
    }

    private void Button_OnClick(object sender, RoutedEventArgs e)
    {
        if (RefreshClicked is not null)
        {
            if (WpSingleton.Instance.CurrentJahresabschluss is not null)
            {
                CalculatedValue ioStatusValue =
                    WpSingleton.Instance.CurrentJahresabschluss.GetCalculatedValue((int)CalculationMethods.KeyValues.IstOrdnung)!;

                if (ioStatusValue != null)
                {
                    // A value of 2 or more shows an information box and stops. For example, 1 goes
                    // on to raise the event, and 2 does not.
                    if (ioStatusValue.Value >= 2)
                    {
                        SynMessageBoxResult result = SynMessageBox.Show("Das Auftragsobjekt hat nicht mehr in den 'Status: WP' gewechselt. Dies wird in der nächsten Version überarbeitet.", "Auftragsobjektstatus aktualisieren", MessageBoxButton.OK, SynMessageBoxIcons.Information);

                        return;
                    }
                }

                RefreshClicked(this, e);
            }
        }
    }

    /// <summary>
    /// This nested delegate hides System.EventHandler inside the class, so RefreshClicked uses this
    /// type.
    /// </summary>
    public delegate void EventHandler(object sender, EventArgs e);

    /// <summary>
    /// Keys of the year's calculated values the button reads.
    /// </summary>
    private static class CalculationMethods
    {
        public enum KeyValues
        {
            /// <summary>
            /// It is cast to int for the lookup, so this key is 0.
            /// </summary>
            IstOrdnung
        }
    }
}
