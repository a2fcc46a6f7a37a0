/*
 * Main page of an audit area that hosts six sub-pages in a tab control. The constructor builds the
 * XAML and hands MainTabControl to the base class as SubPagesContainer. InitPage then binds each
 * tab sheet to a page type, a result-changed handler and a context id.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;

namespace GarlaLio.Documents.FordGegenVerbu
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage () {
            InitializeComponent();
            // MainTabControl is only set by InitializeComponent, so this assignment must come
            // after it, or SubPagesContainer would receive null.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage () {
            base.InitPage();
            // Only the inherent-risk tab reports its changes to OnInhaerentesRisikoResultChanged,
            // while the five tabs below share OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab,typeof(InhaerentesRisikoPage),new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageTab1,typeof(InhaerentesRisikoZielePage),new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTab2,typeof(KontrollRisikoPage),new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTab3,typeof(FehlerrisikoRisikoPage),new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTab4,typeof(EinzelfallPruefungPage),new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTab5,typeof(ApDeckblattPage),new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}
