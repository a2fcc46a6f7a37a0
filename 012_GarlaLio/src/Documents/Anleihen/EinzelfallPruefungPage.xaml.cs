/*
 * Code-behind for a WPF page whose behaviour comes from EinzelfallPruefungBasicPage; the
 * constructor only loads the XAML-defined layout.
 */
using GarlaLio.Documents.Helpers;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface;

namespace GarlaLio.Documents.Anleihen
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
