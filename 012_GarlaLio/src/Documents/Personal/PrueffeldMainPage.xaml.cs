/*
 * Builds a tabbed page. The constructor makes the tab control the sub-page container, and InitPage
 * gives each of six tabs a page type, a result-changed handler and a context id by which pages can
 * later be found.
 */
using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Personal
{
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            // Only the inherent-risk tab reports to its own handler; the other five share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePageGuV), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }

        protected override WpBasicPage GetInhaerentesRisikoZielePage()
        {
            // Uses the same context id that InitPage registers for SubPageTabOne, so it finds that
            // tab's page once InitPage has created it.
            return FindPageByContextId(WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
        }
    }
}
