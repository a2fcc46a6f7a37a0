using System.Windows;
using GarlaLio;
using GarlaLio.Dbo;
using GarlaLio.Documents;
using Application = System.Windows.Application;
using System.Windows.Controls;
using GarlaLio.Helpers;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.AusleihungenAnBeteiligungsunternehmen
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
