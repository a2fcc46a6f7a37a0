/*
 * WPF user control code-behind that adds no logic beyond building its markup-defined content.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    public partial class ZusaetzlichePruefungserweiterungEinzelfallpruefungD2 : UserControl
    {
        public ZusaetzlichePruefungserweiterungEinzelfallpruefungD2()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
