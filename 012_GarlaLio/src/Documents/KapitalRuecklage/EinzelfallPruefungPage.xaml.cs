/*
 * Code-behind for a WPF page whose constructor only loads its XAML layout and which adds no logic
 * of its own.
 */
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using System.Windows.Controls;

namespace GarlaLio.Documents.KapitalRuecklage
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
