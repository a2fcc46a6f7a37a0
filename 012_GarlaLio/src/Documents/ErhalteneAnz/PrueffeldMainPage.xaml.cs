namespace GarlaLio.Documents.ErhalteneAnz {
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Prüfeldformular
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            Holders.StaticHolder75.Attach(this, true);
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));

            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));

            CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));

            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));

            CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));

            CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
