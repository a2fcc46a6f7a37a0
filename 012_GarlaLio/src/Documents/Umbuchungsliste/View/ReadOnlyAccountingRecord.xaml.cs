/*
 * Code-behind for a WPF user control with no logic here; the control itself is defined by its
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Umbuchungsliste.View
{
    /// <summary>
    /// Interaction logic for ReadOnlyAccountingRecord.xaml
    /// </summary>
    public partial class ReadOnlyAccountingRecord : UserControl
    {
        public ReadOnlyAccountingRecord()
        {
            // Builds the visual tree from the XAML, so it must run before any element is touched.
            InitializeComponent();
        }
    }
}
