/*
 * Hosts a WPF page whose tab control holds several sub-pages. The constructor loads the XAML and
 * registers MainTabControl as the sub-page container. InitPage then fills six tab sheets, passing
 * each a page type, a result-changed handler and a context id string.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.TechnischeAnlagenUndMaschinen
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region Construktor

        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Has to follow InitializeComponent, because MainTabControl is only set once the XAML
            // has been loaded.
            SubPagesContainer = MainTabControl;
        }

        #endregion


        #region Methods


        public override void InitPage()
        {
            // Base initialization runs before any tab sheet is filled.
            base.InitPage();

            //InhaerentesRisiko Anzeige der Daten...


            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), (RoutedEventHandler)OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            // Unlike the inherent-risk tab above, these five tabs share OnSubPageResultChanged.
            // Their ids come partly from WpDocumentContextIds and partly from string literals.
            CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), (RoutedEventHandler)OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), (RoutedEventHandler)OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), (RoutedEventHandler)OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), (RoutedEventHandler)OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), (RoutedEventHandler)OnSubPageResultChanged, "AP_Deckblatt");
        }


        #endregion


    }
}
