using System.Windows;
using System.Windows.Controls;
using WpSoft.Builds;
using GarlaLio.DataAccess;
using GarlaLio.Documents.FordGegenVerbu.PruefungKontrollRisiko;
using WpSoft.VereinsManagement.Forms;
using WpSoft.Wizards;


namespace GarlaLio.Documents.FordGegenVerbu
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage () {
            InitializeComponent();
        }
    }
}
