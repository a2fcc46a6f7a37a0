/*
 * Code-behind for a WPF user control whose content and layout come only from its XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    /// <summary>
    /// Interaction logic for ReadOnlyGroupedAccount.xaml
    /// </summary>
    public partial class ReadOnlyGroupedAccount : UserControl
    {
        public ReadOnlyGroupedAccount()
        {
            // Builds the XAML-defined content; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
