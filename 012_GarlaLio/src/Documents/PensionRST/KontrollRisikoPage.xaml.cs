/*
 * The constructor builds this page from its XAML markup through InitializeComponent.
 */
namespace GarlaLio.Documents.PensionRST
{
    public partial class KontrollRisikoPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
