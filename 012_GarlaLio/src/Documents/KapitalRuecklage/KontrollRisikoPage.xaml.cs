/*
 * Code-behind for a WPF page that loads its XAML-defined controls when constructed and adds no
 * further behaviour.
 */
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Windows.Controls;

namespace GarlaLio.Documents.KapitalRuecklage
{
    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
