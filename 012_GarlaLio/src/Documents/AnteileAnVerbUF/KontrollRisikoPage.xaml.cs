/*
 * Code-behind for a WPF page deriving from KontrollRisikoBasicPage; after the base constructor
 * runs, the constructor loads the layout defined in the page's XAML.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using MinoTia;
using GarlaLio.Services;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AnteileAnVerbUF
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage() : base()
        {
            InitializeComponent();
        }

    }
}
