/*
 * Code-behind for a XAML-defined control built on SynGroupBoxFreiFrage rather than SynGroupBox.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents.Helpers.Freifragen
{
    /// <summary>
    /// Interaktionslogik für GesamtUJaNein.xaml
    /// </summary>
    public partial class GesamtUJaNein : SynGroupBoxFreiFrage
    {

        public GesamtUJaNein()
        {
            // Must run first so the XAML-declared elements are created before any use.
            InitializeComponent();
        }
    }
}
