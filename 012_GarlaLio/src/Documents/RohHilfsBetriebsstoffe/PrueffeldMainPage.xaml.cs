/*
 * Sets up a tabbed page that holds six sub-pages, one per tab. The constructor makes
 * MainTabControl the sub-page container. InitPage then creates each tab's page type with a context
 * key and a result-changed callback.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.DataAccess;


namespace GarlaLio.Documents.RohHilfsBetriebsstoffe
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage 
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
           
            // MainTabControl is assigned only after InitializeComponent, because the
            // markup-defined control exists only once the XAML has loaded.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            // The inherent-risk tab reports results through its own handler. The other five tabs
            // share OnSubPageResultChanged, and some of them use literal keys in place of
            // WpDocumentContextIds constants.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");

            CreatePageForTabsheet(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageFourTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");


        }
    }
}
