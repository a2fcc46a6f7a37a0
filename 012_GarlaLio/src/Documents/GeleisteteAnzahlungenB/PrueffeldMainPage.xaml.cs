/*
 * Builds a tabbed main page: InitPage runs the base setup and then fills each tab with a child
 * page of a given type. Each child gets a result-change callback and a context key.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
#pragma warning disable 108

namespace GarlaLio.Documents.GeleisteteAnzahlungenB
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses the tab controls that InitializeComponent creates, so it only works once the
        /// constructor has finished.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            // Only this tab reports to OnInhaerentesRisikoResultChanged, while all five sub-page
            // tabs share OnSubPageResultChanged. Three keys come from WpDocumentContextIds and
            // three are string literals.
            CreatePageForTabsheet(InhaerentesRisikoTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
