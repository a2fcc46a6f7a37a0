/*
 * Builds a page with six tabs: InitPage first runs the base initialisation, then fills each tab
 * with a sub-page of a given type, a result-change handler and a context id.
 */
using GarlaLio.Documents.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.KapitalRuecklage
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            // The tab controls named in InitPage, such as InherentRiskTab, exist only after this
            // call, so InitPage has to run afterwards.
            InitializeComponent();
            
        }

        #region Methoden

        public override void InitPage()
        {
            base.InitPage();

            // The inherent-risk tab is the only one wired to OnInhaerentesRisikoResultChanged; the
            // other five share OnSubPageResultChanged.
            this.CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");

            // Context ids mix WpDocumentContextIds constants with string literals such as
            // "Einzelfallpruefung", so renaming a literal must match whatever reads these ids.
            this.CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            this.CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            this.CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            this.CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            this.CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
        #endregion

    }
}
