using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GarlaLio.Documents.RohHilfsBetriebsstoffe
{
    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            //alle wp_wpc_data felder sind automatisch verbunden
            InitializeComponent();


        }
    }
}
