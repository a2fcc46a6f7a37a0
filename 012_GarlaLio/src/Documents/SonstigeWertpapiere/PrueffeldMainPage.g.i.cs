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
            CreatePageForTabsheet(TabItemA, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            CreatePageForTabsheet(TabItemB, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(TabItemC, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(TabItemD, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(TabItemE, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(TabItemF, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}

#pragma warning restore 1591
