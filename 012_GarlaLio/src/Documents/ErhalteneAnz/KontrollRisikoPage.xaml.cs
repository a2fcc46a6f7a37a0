/*
 * Code-behind for a page that adds nothing to KontrollRisikoBasicPage beyond loading its XAML
 * markup in the constructor.
 */
namespace GarlaLio.Documents.ErhalteneAnz {
    /// <summary>
    /// KontrollRisikoPage
    /// </summary>
    public partial class KontrollRisikoPage : GarlaLio.Documents.KontrollRisikoBasicPage {
        
        /// <summary>
        /// Initialisiert die KontrollRisikoPage-Komponente.
        /// </summary>

        #pragma warning disable 1591
        public KontrollRisikoPage() {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
        #pragma warning restore 1591
    }
}
