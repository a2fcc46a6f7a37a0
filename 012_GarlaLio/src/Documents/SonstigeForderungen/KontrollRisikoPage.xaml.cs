/*
 * Page built on KontrollRisikoBasicPage whose constructor only loads its XAML markup; other
 * behaviour comes from the base class.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.SonstigeForderungen
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
