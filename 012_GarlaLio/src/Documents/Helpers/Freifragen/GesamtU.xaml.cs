/*
 * Code-behind for another XAML-defined group box with no logic beyond construction.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaktionslogik für GesamtU.xaml
    /// </summary>
    public partial class GesamtU : SynGroupBox
    {

        public GesamtU()
        {
            // Generated method that loads and builds the paired markup.
            InitializeComponent();
        }
    }
}
