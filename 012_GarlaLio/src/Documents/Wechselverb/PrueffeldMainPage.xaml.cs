/*
 * Hosts six sub-pages in the tabs of a XAML tab control. The constructor loads the markup, keeps
 * the page alive across navigation and registers MainTabs as the sub-page container. InitPage then
 * runs the base initialisation and creates one page per tab, each with a result-changed handler
 * and an identifier.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GarlaLio.Documents.Wechselverb
{
    /// <summary>
    ///     Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage, IComponentConnector
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // With this WPF Page property set, the navigation journal keeps this instance instead
            // of creating a new one when navigating back.
            KeepAlive = true;
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();

            // Only this first tab gets its own handler, OnInhaerentesRisikoResultChanged; the
            // other five tabs share OnSubPageResultChanged.
            CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}
