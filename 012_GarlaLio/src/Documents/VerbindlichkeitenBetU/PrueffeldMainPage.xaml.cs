/*
 * Builds a tabbed page. The constructor loads the XAML and names its main tab control as the
 * container for sub-pages, and InitPage then attaches one page type to each of six tabs. Each tab
 * gets a routed-event handler and a context key. Only the inherent-risk tab uses its own handler;
 * the other five share OnSubPageResultChanged.
 */
namespace GarlaLio.Documents.VerbindlichkeitenBetU
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml.
    /// </summary>
    #region
    using Microsoft.Practices.Prism.Commands;
    using Unity;
    using System.Windows;
    using System.Windows.Controls;
    using GarlaLio.Interface;
    #endregion
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because MainTabControl is only assigned from the
            // XAML there and is null before it.
            this.SubPagesContainer = this.MainTabControl;
        }

        #region IMainContent
        public override void InitPage()
        {
            // Runs the base setup before any tab pages are created.
            base.InitPage();

            CreatePageForTabsheet(this.InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(this.OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            // Three tabs take their context keys from WpDocumentContextIds, and the other three
            // use literal strings.
            CreatePageForTabsheet(this.SubPageTabA, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(this.SubPageTabB, typeof(KontrollRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(this.SubPageTabC, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(this.SubPageTabD, typeof(EinzelfallPruefungPage), new RoutedEventHandler(this.OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(this.SubPageTabE, typeof(ApDeckblattPage), new RoutedEventHandler(this.OnSubPageResultChanged), "AP_Deckblatt");
        }
        #endregion
    }
}
