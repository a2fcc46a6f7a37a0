/*
 * Code-behind for a main page that fills six tab sheets with sub pages when InitPage runs. Each
 * tab gets a page type, a result-changed callback and a context id. The inherent-risk tab has its
 * own callback, while the other five tabs share OnSubPageResultChanged.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Anleihen
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region Constructors

        public PrueffeldMainPage()
        {
            InitializeComponent();
        }



        #endregion // Constructors

        public override void InitPage()
        {
            // The base initialization runs before any tab page is created.
            base.InitPage();
            // Context ids mix plain string literals with WpDocumentContextIds constants.
            CreatePageForTabsheet(InherentRisikoTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageFourTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
