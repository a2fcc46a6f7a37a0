/*
 * Code-behind for a WPF user control that holds no logic of its own; its look and any bindings
 * come from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    /// <summary>
    /// Interaction logic for ReadOnlyAccount.xaml
    /// </summary>
    public partial class ReadOnlyAccount : UserControl
    {
        public ReadOnlyAccount()
        {
            // Loads the XAML markup; named elements are null until this call returns.
            InitializeComponent();
        }
    }
}
