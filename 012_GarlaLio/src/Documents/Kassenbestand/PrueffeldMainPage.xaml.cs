/*
 * Sets up this audit area's six tabs in the same order, with the same handlers and context ids, as
 * the KapitalRuecklage page: base initialisation first, then one sub-page per tab.
 */
using GarlaLio.Documents.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Kassenbestand
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage 
    {
        public PrueffeldMainPage()
        {
            // Loads the XAML that declares InherentRiskTab through SixthTab, which InitPage then
            // fills.
            InitializeComponent();             
        }

        #region Methoden

        public override void InitPage()
        {
            base.InitPage();

            // The page types are unqualified, so each is looked up in
            // GarlaLio.Documents.Kassenbestand before the imported GarlaLio.Documents.Helpers
            // namespace.
            this.CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");

            // Only the first tab uses OnInhaerentesRisikoResultChanged; tabs two to six report
            // through the shared OnSubPageResultChanged.
            this.CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            this.CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            this.CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            this.CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            this.CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");            
        }

        #endregion
    }
}
