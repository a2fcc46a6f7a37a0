/*
 * Code-behind for a user control whose constructor only loads its XAML content through
 * InitializeComponent, adding no state or logic.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for PrueffeldEinzelfallPruefungPageDescription.xaml
    /// </summary>
    public partial class PrueffeldEinzelfallPruefungPageDescription : UserControl, IComponentConnector
    {
        public PrueffeldEinzelfallPruefungPageDescription()
            : base()
        {
            this.InitializeComponent();
        }
    }
}
