/*
 * Code-behind whose constructor only loads the XAML layout; all behavior comes from
 * EinzelfallPruefungBasicPage.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.Beteiligungen
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
