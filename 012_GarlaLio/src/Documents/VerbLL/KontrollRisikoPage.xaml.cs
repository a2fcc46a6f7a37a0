/*
 * Code-behind for a XAML page with no logic of its own; behaviour comes from the base page, and
 * the constructor only loads KontrollRisikoPage.xaml.
 */
using System.Windows.Markup;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.VerbLL
{
    /// <summary>
    ///     Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage, IComponentConnector
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
