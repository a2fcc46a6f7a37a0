
namespace GarlaLio.Documents.SelbstGeschaffeneSchutzrechte
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            // Loads the XAML-defined content; all other behaviour comes from
            // KontrollRisikoBasicPage.
            InitializeComponent();
        }
    }
}
