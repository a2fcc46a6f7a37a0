/*
 * Builds the main page for a Ruecklagen audit field: once the markup is loaded, it points
 * SubPagesContainer at MainTabControl, and InitPage then calls CreatePageForTabsheet once per tab
 * with a tab, a page type, a result callback and an identifier.
 */
using DocumentFormat.OpenXml.Bibliography;
using DocumentFormat.OpenXml.Math;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Ruecklagen
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            //alle wp_wpc_data felder sind automatisch verbunden
            InitializeComponent();

            // InitializeComponent creates MainTabControl, so this assignment has to come after it.
            SubPagesContainer = MainTabControl;
        }



        public override void InitPage()
        {
            // Base setup runs before any tab page is created.
            base.InitPage();

            // Only the inherent-risk tab reports to its own handler; the five tabs below share
            // OnSubPageResultChanged.
            this.CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            this.CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            this.CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            this.CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            this.CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            this.CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
