/*
 * Hosts a tab control whose tabs are each filled with a sub-page created through the base class
 * during InitPage. The constructor names MainTabs as the sub-page container, and InitPage then
 * attaches six page types, each with a context id and a result-changed handler; the inherent-risk
 * tab gets its own handler while the other five share one.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;



namespace GarlaLio.Documents.Ingangsetzung
{
    /// <summary>
    /// PrueffeldMainPage page
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {

            InitializeComponent();
            // Set after InitializeComponent, since MainTabs exists only once the XAML is loaded.
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");

        }

    }  // end of public partial class PrueffeldMainPage

}
