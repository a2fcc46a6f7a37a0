/*
 * WPF code-behind page whose constructor only loads its XAML; everything else is inherited from
 * EinzelfallPruefungBasicPage.
 */
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.SoPoMitRLAnteil
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
