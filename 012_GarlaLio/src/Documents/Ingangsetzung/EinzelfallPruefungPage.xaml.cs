/*
 * Code-behind for the EinzelfallPruefungPage layout; the constructor only loads its XAML, and any
 * other behaviour comes from EinzelfallPruefungBasicPage.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Ingangsetzung
{
    /// <summary>
    /// Interaction logic for EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
