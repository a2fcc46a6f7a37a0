/*
 * Code-behind whose constructor loads this page's XAML-defined layout through InitializeComponent.
 */
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.PensionRST
{
    public partial class EinzelfallPruefungPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
