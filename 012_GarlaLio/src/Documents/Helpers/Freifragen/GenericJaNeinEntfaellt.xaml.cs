/*
 * Code-behind for a WPF control whose content is declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;
namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaktionslogik für GenericJaNeinEntfaellt.xaml
    /// </summary>
    public partial class GenericJaNeinEntfaellt : SynGroupBox
    {
        public GenericJaNeinEntfaellt()
        {
            // Loads the XAML; the controls it declares exist only after this call.
            InitializeComponent();
        }
    }
}
