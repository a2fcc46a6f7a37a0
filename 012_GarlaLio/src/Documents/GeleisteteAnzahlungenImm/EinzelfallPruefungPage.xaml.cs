/*
 * Code-behind for this EinzelfallPruefungPage view. It only loads its XAML markup and inherits all
 * other behaviour from EinzelfallPruefungBasicPage.
 */
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.GeleisteteAnzahlungenImm
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            // InitializeComponent builds the controls declared in the XAML, so it must run before
            // any named element is used.
            InitializeComponent();
        }
    }
}
