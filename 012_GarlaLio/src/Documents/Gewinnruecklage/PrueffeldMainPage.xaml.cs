/*
 * Builds the main page of this audit area as a tab control with one sub-page per tab. The
 * constructor loads the XAML and registers the tab control as the sub-page container. InitPage
 * then runs the base setup and binds six tabs to page types, each with a result callback and a
 * context id. Unqualified page types resolve within this namespace.
 */
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;

namespace GarlaLio.Documents.Gewinnruecklage
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because MainTabControl is null until the XAML has
            // been loaded.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            // Base setup runs before the tabs are created, so the sub-pages are added to an
            // already initialized page.
            base.InitPage();
            // Only the inherent-risk tab reports to OnInhaerentesRisikoResultChanged; the other
            // five tabs share OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
