/*
 * Builds the main page whose tab control hosts six sub-pages. The constructor loads the XAML and
 * registers the tab control as the sub-page container. InitPage then runs the base initialisation
 * and attaches one page type to each tab, along with a result-changed handler and a context
 * identifier.
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaLio.Documents.AusleihungenAnBeteiligungsunternehmen
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because mainTabControl is only set once the
            // XAML has been loaded.
            SubPagesContainer = mainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();

            // Only the first tab gets its own handler; the other five tabs share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(firstTabItem, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");
            CreatePageForTabsheet(secondTabItem, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(thirdTabItem, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(fourthTabItem, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(fifthTabItem, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");
            CreatePageForTabsheet(sixthTabItem, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
    }
}
