/*
 * Code-behind whose constructor only loads the XAML; all behaviour comes from
 * EinzelfallPruefungBasicPage.
 */
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.FertigeErzeugnisse
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            this.InitializeComponent();
        }
    }
}
