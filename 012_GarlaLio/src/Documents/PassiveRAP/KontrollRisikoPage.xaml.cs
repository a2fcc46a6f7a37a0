/*
 * Loads only its XAML layout and inherits the rest from KontrollRisikoBasicPage; PrueffeldMainPage
 * hosts it on SubPageTabTwo under WpDocumentContextIds.KontrollRisiko.
 */
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface;

namespace GarlaLio.Documents.PassiveRAP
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
