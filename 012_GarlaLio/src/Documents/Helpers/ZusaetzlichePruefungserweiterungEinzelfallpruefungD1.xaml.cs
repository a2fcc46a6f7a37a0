/*
 * Code-behind that only loads the user control defined in its XAML.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    public partial class ZusaetzlichePruefungserweiterungEinzelfallpruefungD1 : UserControl
    {
        public ZusaetzlichePruefungserweiterungEinzelfallpruefungD1()
        {
            InitializeComponent();
        }
    }
}
