#pragma warning disable 1591

namespace GarlaLio.Documents.SonstigeVerb {
    
    
    /// <summary>
    /// EinzelfallPruefungPage
    /// </summary>
    public partial class EinzelfallPruefungPage : GarlaLio.Documents.EinzelfallPruefungBasicPage {
        
        public EinzelfallPruefungPage() {
            InitializeComponent();
        }
    }
}

#pragma warning restore 1591
