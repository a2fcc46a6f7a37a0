/*
 * Builds a tabbed main page for this audit area. The constructor loads the XAML and registers the
 * tab control as the sub-page container. InitPage then fills six tabs with their pages.
 */
using GalaSoft.MvvmLight.Command;
using MinoTia;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Interface;

namespace GarlaLio.Documents.AnteileAnVerbUF
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region Construction
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // This must come after InitializeComponent, because MainTabControl is only created
            // when the XAML is loaded.
            SubPagesContainer = MainTabControl;

        }

        public override void InitPage()
        {

            // Base initialisation runs before any tab is filled.
            base.InitPage();
            // Only the inherent-risk tab reports to its own handler, while the other five tabs
            // share OnSubPageResultChanged. Context ids come either from WpDocumentContextIds or
            // from string literals.
            CreatePageForTabsheet(InherentRiskTabItem, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SubPageTabItem1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTabItem2, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTabItem3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTabItem4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTabItem5, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
        #endregion
    }
}
