#pragma warning disable 1591

namespace GarlaLio.Documents.SonstigeWertpapiere {
    using System.Windows;
    
    
    /// <summary>
    /// PrueffeldMainPage
    /// </summary>
    public partial class PrueffeldMainPage : GarlaLio.Documents.PrueffeldMainBasicPage {
        
        public PrueffeldMainPage() {
            InitializeComponent();
            InitPrint(false);
            AddPrintButton(MainTabControl);
        }

        public override void InitPage() {
            InitBisPeriodCombo();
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
