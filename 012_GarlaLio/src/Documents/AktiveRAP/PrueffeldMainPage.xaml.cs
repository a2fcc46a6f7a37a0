/*
 * Code-behind for a tabbed WPF page that fills each of six tabs with its own sub-page when
 * InitPage runs. The constructor first registers MainTabs as the sub-page container.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.AktiveRAP
{
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();


            // This runs in the constructor, so the container is set before InitPage creates any
            // tab pages.
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            // The base initialisation runs before any tab page is created.
            base.InitPage();

            // Only the first tab gets its own result handler; the other five share
            // OnSubPageResultChanged. Context ids mix literal strings and WpDocumentContextIds
            // constants.
            CreatePageForTabsheet(FirstTab,  typeof(InhaerentesRisikoPage),
                OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage),
                OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(ThirdTab,  typeof(KontrollRisikoPage),
                OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage),
                OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(FifthTab,  typeof(EinzelfallPruefungPage),
                OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SixthTab,  typeof(ApDeckblattPage),
                OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
