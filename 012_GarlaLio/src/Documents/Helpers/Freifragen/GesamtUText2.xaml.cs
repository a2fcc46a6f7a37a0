/*
 * Code-behind for a SynGroupBox-derived control laid out in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaktionslogik für GesamtUText2.xaml
    /// </summary>
    public partial class GesamtUText2 : SynGroupBox
    {

        public GesamtUText2()
        {
            // Instantiates the XAML-declared content when the control is constructed.
            InitializeComponent();
        }
    }
}
