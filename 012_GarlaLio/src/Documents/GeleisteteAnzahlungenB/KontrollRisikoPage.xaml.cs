/*
 * Code-behind for KontrollRisikoPage whose only code is its constructor; everything else it does
 * comes from KontrollRisikoBasicPage.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
#pragma warning disable 108

namespace GarlaLio.Documents.GeleisteteAnzahlungenB
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            // Creates the named XAML elements, so it must run before any of them are touched.
            InitializeComponent();
        }
    }
}
