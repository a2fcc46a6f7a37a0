/*
 * A WPF page that fills its tab control with six sub-pages. The constructor loads the XAML and
 * registers MainTabControl as the sub-page container. InitPage then runs the base setup and pairs
 * each tab with a page type, a result-changed handler and a context id.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.FordLUL
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Passes the page's demo flag to the inherited background setup once the XAML has been
            // loaded.
            AttachBackground(IsDemoPage);
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            // Base initialization finishes before any tab gets its page.
            base.InitPage();

            // The inherent-risk page is the only one with its own handler; the other five tabs
            // share OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab,
                typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");

            CreatePageForTabsheet(ControlTab,
                typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);

            CreatePageForTabsheet(ActionPlanTab,
                typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);

            CreatePageForTabsheet(ReviewTab,
                typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);

            CreatePageForTabsheet(SummaryTab,
                typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");

            CreatePageForTabsheet(DocumentTab,
                typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
