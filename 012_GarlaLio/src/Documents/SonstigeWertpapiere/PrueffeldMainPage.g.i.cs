#pragma warning disable 1591

namespace GarlaLio.Documents.SonstigeWertpapiere {
    using System.Windows;
    
    
    /// <summary>
    /// PrueffeldMainPage
    /// </summary>
    public partial class PrueffeldMainPage : GarlaLio.Documents.PrueffeldMainBasicPage {
        
        public PrueffeldMainPage() {
            InitializeComponent();
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage() {
            base.InitPage();
            CreatePageForTabsheet(TabItemA, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            CreatePageForTabsheet(TabItemB, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(TabItemC, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(TabItemD, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(TabItemE, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(TabItemF, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}

#pragma warning restore 1591
