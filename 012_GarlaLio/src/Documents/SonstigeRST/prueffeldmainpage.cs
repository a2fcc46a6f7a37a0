/*
 * Builds a tabbed page that hosts six sub-pages, one per tab. The constructor loads the markup and
 * sets the tab control as the sub-page container. InitPage then runs the base setup and attaches
 * each page type to its tab with a result-changed handler and an identifier.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface;

namespace GarlaLio.Documents.SonstigeRST {
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage {
        public PrueffeldMainPage() {
            InitializeComponent();
            // Set after InitializeComponent because MainTabControl exists only once the markup is
            // loaded.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage() {
            base.InitPage();
            // The first tab gets its own result handler; the other five share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageFourTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    } 
}
