/*
 * Page built on EinzelfallPruefungBasicPage whose constructor only loads its XAML markup; all
 * other behaviour lives in the base class.
 */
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
        }
    }
}
