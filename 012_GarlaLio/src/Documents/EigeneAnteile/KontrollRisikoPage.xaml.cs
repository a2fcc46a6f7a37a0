/*
 * Code-behind whose constructor only builds the XAML-declared controls; the page's behavior comes
 * from KontrollRisikoBasicPage.
 */
using Syncfusion.DocIO.DLS;
using System.Windows.Controls;

namespace GarlaLio.Documents.EigeneAnteile
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
