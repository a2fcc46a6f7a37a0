/*
 * Code-behind for a SynGroupBoxFreiFrage-based control whose layout lives in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaktionslogik für GesamtUJaNeinText1.xaml
    /// </summary>
    public partial class GesamtUJaNeinText1 : SynGroupBoxFreiFrage
    {

        public GesamtUJaNeinText1()
        {
            // Parses and connects the markup; skipping it leaves the XAML content unbuilt.
            InitializeComponent();
        }
    }
}
