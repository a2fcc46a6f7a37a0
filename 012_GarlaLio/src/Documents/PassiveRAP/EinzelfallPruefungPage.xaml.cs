/*
 * Loads only its XAML layout and inherits the rest from EinzelfallPruefungBasicPage;
 * PrueffeldMainPage hosts it on SubPageTabFour.
 */
using GarlaLio.Interface;

namespace GarlaLio.Documents.PassiveRAP
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
