/*
 * Builds the tabbed main page for this Prüffeld. The constructor loads the XAML and registers
 * MainTabs as the sub-page container. InitPage then runs the base initialisation and creates one
 * page per tab. Each call pairs a tab with a page type, a result-changed handler and a context id.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;

namespace GarlaLio.Documents.GeleisteteAnzahlungenVorraete
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because MainTabs is only assigned once the
            // XAML is loaded; before that it is null.
            SubPagesContainer = this.MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();


            // Only the inherent-risk tab gets its own result handler; the five other tabs share
            // OnSubPageResultChanged. Context ids mix string literals and WpDocumentContextIds
            // constants.
            CreatePageForTabsheet(this.InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(this.OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            CreatePageForTabsheet(this.SubPageOneTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(this.SubPageTwoTab, typeof(KontrollRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(this.SubPageThreeTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            // Resolves to this namespace's EinzelfallPruefungPage, not the Imm variant.
            CreatePageForTabsheet(this.SubPageFourTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(this.OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(this.SubPageFiveTab, typeof(ApDeckblattPage), new RoutedEventHandler(this.OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}
