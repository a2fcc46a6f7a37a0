/*
 * Same tab layout as the profit-reserve main page, but the unqualified page types resolve within
 * the GezKapital namespace. The constructor registers MainTabControl as the sub-page container.
 * InitPage then runs the base setup and binds six tabs to a page type, a result callback and a
 * context id.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using MinoTia;
using GarlaLio.DataAccess;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.GezKapital
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Set after InitializeComponent, since MainTabControl exists only once the XAML is
            // loaded.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            // The inherent-risk tab alone uses its own callback; the remaining five tabs all
            // report through OnSubPageResultChanged.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            // Context ids come partly from WpDocumentContextIds constants and partly from string
            // literals, as on this and the other calls.
            CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
