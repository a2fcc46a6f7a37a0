/*
 * Code-behind for the KontrollRisiko page: it only loads the XAML markup and takes all other
 * behaviour from KontrollRisikoBasicPage.
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaLio.Documents.AusleihungenAnBeteiligungsunternehmen
{
    /// <summary>
    /// Interaktionslogik für KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
