/*
 * Builds a tabbed WPF page that fills six tabs with sub-pages when InitPage runs, not in the
 * constructor, each tab wired to a result-changed handler and a context id.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.SoPoMitRLAnteil
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates MainTabs from the XAML, before it can
            // be handed to the base class.
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            // Base initialisation runs before any tab's sub-page is created.
            base.InitPage();
            // Only this tab gets its own handler; the other five share OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            CreatePageForTabsheet(ControlRiskTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(MitigationTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(ResultTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(ConclusionTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(SummaryTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}
