/*
 * Constructing the page builds its controls from the XAML markup through the generated
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GarlaLio.Documents.UnfertigeErzeugnisse {

    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage {

        public KontrollRisikoPage() {
            InitializeComponent();
        }

    }
}
