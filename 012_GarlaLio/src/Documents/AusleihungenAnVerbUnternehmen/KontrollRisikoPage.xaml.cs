/*
 * WPF code-behind for a page built on KontrollRisikoBasicPage; the constructor only loads the
 * page's markup through InitializeComponent.
 */
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;

namespace GarlaLio.Documents.AusleihungenAnVerbUnternehmen
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage, IComponentConnector
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
