/*
 * Main page that names its MainTabs control as the sub-page container and, on InitPage, fills six
 * tabs through CreatePageForTabsheet, passing each a page type, a result-changed handler and a
 * context id.
 */
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.EigeneAnteile
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // MainTabs exists only after InitializeComponent, so this assignment must come after
            // it.
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            // Base setup runs first, before any tab receives its page.
            base.InitPage();

            // Only the inherent-risk tab gets its own handler; the other five share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
