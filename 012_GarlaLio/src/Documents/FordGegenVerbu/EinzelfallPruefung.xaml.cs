/*
 * Code-behind for a WPF page whose constructor only loads the XAML; all other behavior is
 * inherited from EinzelfallPruefungBasicPage.
 */
using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.FordGegenVerbu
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
