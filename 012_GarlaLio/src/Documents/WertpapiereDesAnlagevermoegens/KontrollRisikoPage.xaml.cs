/*
 * Loads its XAML layout; the rest of its behaviour comes from KontrollRisikoBasicPage.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.WertpapiereDesAnlagevermoegens
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
