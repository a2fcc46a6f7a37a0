/*
 * Code-behind for a XAML page that adds no logic beyond its base page; the constructor only loads
 * the markup defined in EinzelfallPruefungPage.xaml.
 */
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.VerbLL
{
    /// <summary>
    ///     Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage, IComponentConnector
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
