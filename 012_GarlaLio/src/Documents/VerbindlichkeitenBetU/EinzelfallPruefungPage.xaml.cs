/*
 * Code-behind for a XAML page whose constructor only loads its markup-defined content through
 * InitializeComponent.
 */
using System.Windows;

namespace GarlaLio.Documents.VerbindlichkeitenBetU
{
    /// <summary>
    /// Interaktionslogik für EinzelfallPruefungPage.xaml
    /// </summary>
    public partial class EinzelfallPruefungPage
    {
        public EinzelfallPruefungPage() => InitializeComponent();
    }
}
