/*
 * Tabbed container page: the constructor loads the XAML and registers the tab control as the
 * sub-page host, then InitPage attaches one sub-page to each tab after base initialisation.
 */
using GarlaLio.Documents.SonstigeRST;

namespace GarlaLio.Documents.SonstigeVerb
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // MainTabs is only assigned by InitializeComponent, so this line must come after it.
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();

            // Only this tab gets its own result handler; the other five share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(ControlRiskTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(ProbabilityTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(MitigationTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(ReviewTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(ClosureTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
