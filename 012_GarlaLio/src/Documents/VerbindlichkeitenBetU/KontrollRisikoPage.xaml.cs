/*
 * Code-behind for a XAML page whose constructor just loads the page's markup through
 * InitializeComponent.
 */
using System.Windows;

namespace GarlaLio.Documents.VerbindlichkeitenBetU
{
    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage
    {
        public KontrollRisikoPage() => InitializeComponent();

    }
}
