/*
 * Code-behind that only loads its XAML markup; its behaviour comes from KontrollRisikoBasicPage.
 */
namespace GarlaLio.Documents.SonstigeBetrieblAufwendungen
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
