/*
 * A preset button control whose click is passed on as its own PresetClicked event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers;
/// <summary>
/// Interaktionslogik für PresetButton.xaml
/// </summary>
public partial class PresetButton : UserControl
{
    public PresetButton()
    {
        InitializeComponent();
    }

    public delegate void EventHandler(object sender, EventArgs e);

    public event EventHandler PresetClicked;
        

    private void PresetButton_OnLoaded(object sender, RoutedEventArgs e)
    {
            
    }

    private void Button_OnClick(object sender, RoutedEventArgs e)
    {
        // Listeners receive this control as sender together with the click's routed event
        // arguments, and nothing is raised if no one has subscribed.
        PresetClicked?.Invoke(this,e);
    }
}
