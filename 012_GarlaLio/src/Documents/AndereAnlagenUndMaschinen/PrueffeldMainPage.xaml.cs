/*
 * Hosts six sub-pages in the tabs of MainTabControl. After the base setup, InitPage creates one
 * page per tab, each bound to a result-changed handler and a context id string. The first tab uses
 * OnInhaerentesRisikoResultChanged and the other five share OnSubPageResultChanged.
 */
using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AndereAnlagenUndMaschinen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // This comes after InitializeComponent because the named MainTabControl field is only
            // assigned while the XAML loads.
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
