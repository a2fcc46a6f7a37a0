/*
 * Hosts six sub-pages in a tab control. The constructor registers MainTabs as the sub-page
 * container. InitPage then fills each tab with a page type, a result-changed handler and a context
 * id.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.VerbKI;

namespace GarlaLio.Documents.VerbLL
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();

            // MainTabs is created by InitializeComponent, so this assignment has to come after
            // that call.
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();
            // Only this first tab gets its own result handler; tabs two to six share
            // OnSubPageResultChanged.
            this.CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            this.CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            this.CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            this.CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            this.CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            this.CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
        }
    }
}
