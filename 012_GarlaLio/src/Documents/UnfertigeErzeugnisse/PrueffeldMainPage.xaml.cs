using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;

namespace GarlaLio.Documents.UnfertigeErzeugnisse {
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage {

        public PrueffeldMainPage() {

            InitializeComponent();

            /* InitializeComponent() muss hier vorher aufgerufen werden, da eine Variable gelesen wird, die 
           * ausschließlich in der Initialisierung des UserControls gesetzt werden kann */
            SubPagesContainer = MainTabControl;

        }


        /// <summary>
        /// Builds one child page per tab sheet of MainTabControl, which the constructor set as
        /// SubPagesContainer, passing its result-changed handler and a document context id.
        /// </summary>
        public override void InitPage() {

            base.InitPage();

            /* Register Events to Child-Pages */
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
            // Only the inherent-risk tab above gets its own result handler; all following tabs
            // share OnSubPageResultChanged.
            CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
            CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
            CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
            CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
            CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");

        }

    }
}
