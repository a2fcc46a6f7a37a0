#pragma warning disable 1591

namespace GarlaLio.Documents.SonstigeWertpapiere {
    using System.Windows;
    
    
    /// <summary>
    /// PrueffeldMainPage
    /// </summary>
    public partial class PrueffeldMainPage : GarlaLio.Documents.SonstigeWertpapiere.PrueffeldMainBasicPage {
        
        public PrueffeldMainPage() {
            InitializeComponent();
            InitPrint(false);
            AddPrintButton(MainTabControl);
        }

        public override void InitPage() {
            InitBisPeriodCombo();
            AddChangeEventHandler(TabItemA, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            AddChangeEventHandler(TabItemB, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            AddChangeEventHandler(TabItemC, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            AddChangeEventHandler(TabItemD, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            AddChangeEventHandler(TabItemE, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            AddChangeEventHandler(TabItemF, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}

#pragma warning restore 1591
