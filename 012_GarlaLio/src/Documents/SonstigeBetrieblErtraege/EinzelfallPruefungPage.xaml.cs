using System.Windows.Controls;
using System.Windows;

using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.SonstigeBetrieblErtraege
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
            // Needs the controls built by InitializeComponent to exist.
            InitPageInternalBus(true);
        }
    }
}
