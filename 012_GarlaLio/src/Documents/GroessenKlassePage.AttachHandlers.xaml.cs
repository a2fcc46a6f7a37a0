/*
 * Wires page controls to shared handlers: value changes of a radio-check box and double-clicks on
 * a text box.
 */
using log4net;
using MiteRio;
using MinoTia;
using System.Data.SqlServerCe;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaLio.Documents
{
    public partial class GroessenKlassePage : WpBasicPage
    {
        void AttachRadioCheckBoxHandler(SynRadioCheckBox rcb)
        {
            // Each call adds a subscription, so attaching one control twice makes the handler run
            // twice per change.
            rcb.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(GroessenKlasseRCB_ValueChanged);
        }

        private void AttachTextBoxHandler(TextBox tb)
        {
            tb.PreviewMouseDoubleClick += new MouseButtonEventHandler(GroessenKlasseTB_PreviewMouseDoubleClick);
        }
    }
} 
