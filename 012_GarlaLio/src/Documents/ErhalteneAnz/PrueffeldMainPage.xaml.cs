/*
 * Builds a tabbed page: the constructor loads the XAML, attaches a shared holder and sets
 * MainTabControl as the sub-page container, and InitPage then fills six tab sheets with sub-pages,
 * each tied to a result-changed handler and a context key.
 */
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
            // MainTabControl is only available after InitializeComponent has loaded the XAML, so
            // this assignment must follow it.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();

            // Only the first tab reports result changes to its own handler; the other five share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");

            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);

            CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);

            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);

            CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");

            CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}
