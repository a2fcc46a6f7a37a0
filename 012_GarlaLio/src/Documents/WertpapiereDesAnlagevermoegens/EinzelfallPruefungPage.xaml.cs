/*
 * Loads its XAML layout; the rest of its behaviour comes from EinzelfallPruefungBasicPage.
 */
using System.Windows.Controls;


namespace GarlaLio.Documents.WertpapiereDesAnlagevermoegens
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
