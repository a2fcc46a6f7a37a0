/*
 * Builds a tabbed main page. The constructor hands the named tab control to the base class as the
 * sub-page container. InitPage then fills six tab sheets, pairing each with a page type, a
 * result-changed handler and a context id.
 */
using System.Windows;
using System.Windows.Controls;

using GarlaLio.Documents.Helpers;
using GarlaLio.Interface;

namespace GarlaLio.Documents.PensionRST
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            // InitializeComponent must run first, since the tab control setup needs the named XAML
            // elements to exist.
            InitializeComponent();
            // Registers MainTabControl as the container the base class uses for its sub-pages.
            this.SubPagesContainer = this.MainTabControl;
        }

        public override void InitPage()
        {
            // Base initialization runs first, and then the tab sheets are filled in the order
            // listed.
            base.InitPage();

            // Only the inherent-risk tab gets its own handler, while the other five tabs share
            // OnSubPageResultChanged.
            CreatePageForTabsheet(this.InhaerentesRisikoTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged), "InhaerentesRisiko");

            // Context ids mix WpDocumentContextIds constants with plain string literals, so a
            // renamed literal must be changed here by hand.
            CreatePageForTabsheet(this.SubPageTabOne, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);

            CreatePageForTabsheet(this.SubPageTabTwo, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.KontrollRisiko);

            CreatePageForTabsheet(this.SubPageTabThree, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged), WpDocumentContextIds.FehlerrisikoRisiko);

            CreatePageForTabsheet(this.SubPageTabFour, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged), "Einzelfallpruefung");

            CreatePageForTabsheet(this.SubPageTabFive, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged), "AP_Deckblatt");
        }
    }


}
