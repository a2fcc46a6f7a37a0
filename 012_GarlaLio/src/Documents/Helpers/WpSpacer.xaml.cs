/*
 * Code-behind for a canvas whose content comes from its XAML.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    public partial class WpSpacer : Canvas
    {
        public WpSpacer()
        {
            InitializeComponent();
        }
    }
}
