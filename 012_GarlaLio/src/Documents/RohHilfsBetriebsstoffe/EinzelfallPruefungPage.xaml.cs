using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.RohHilfsBetriebsstoffe
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            //alle wp_wpc_data felder sind automatisch verbunden
            this.InitializeComponent();



        }
    }
}
