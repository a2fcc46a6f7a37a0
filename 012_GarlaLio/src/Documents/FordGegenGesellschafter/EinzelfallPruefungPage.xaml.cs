using System.Windows;
using System.Windows.Controls;
using WpSoft.Builds;
using GarlaLio.DataAccess;
using GarlaLio.Documents.FordGegenGesellschafter.EinzelfallPruefung;

namespace GarlaLio.Documents.FordGegenGesellschafter
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage () {
            InitializeComponent ();
        }
    }
}
