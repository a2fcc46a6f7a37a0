/*
 * Code-behind whose constructor only loads the paired XAML through InitializeComponent.
 */
namespace GarlaLio.Documents.SonstigeBetrieblErtraege
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
