/*
 * Code-behind for a page that inherits EinzelfallPruefungBasicPage; its constructor only builds
 * the XAML-defined UI through InitializeComponent.
 */
using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.SonstigeAusleihungen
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
