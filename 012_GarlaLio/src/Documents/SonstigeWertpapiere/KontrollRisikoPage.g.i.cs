#pragma warning disable 1591

namespace GarlaLio.Documents.SonstigeWertpapiere {
    
    
    /// <summary>
    /// KontrollRisikoPage
    /// </summary>
    public partial class KontrollRisikoPage : GarlaLio.Documents.KontrollRisikoBasicPage {
        
        public KontrollRisikoPage() {
            InitializeComponent();
        }
    }
}

#pragma warning restore 1591
