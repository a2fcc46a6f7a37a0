/*
 * Assembles a tabbed main page. The constructor builds the XAML UI, then InitPage attaches one
 * subpage type to each of six tab sheets, each with a result-changed callback and a context id.
 * MainTabControl is set as the subpage container afterwards, and a protected factory override
 * returns a new InhaerentesRisikoZielePage.
 */
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.SonstigeBetrieblAufwendungen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, since the tab sheet fields it uses are
            // assigned there.
            InitPage();
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            // Only this tab reports to OnInhaerentesRisikoResultChanged; the other five share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePageGuV), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }

        /// <summary>
        /// This returns InhaerentesRisikoZielePage, while FirstSubPageTab is created with
        /// InhaerentesRisikoZielePageGuV.
        /// </summary>
        protected override WpBasicPage GetInhaerentesRisikoZielePage()
        {
            return new InhaerentesRisikoZielePage();
        }
    }
}
