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


        public override void InitPage() {

            base.InitPage();

            /* Register Events to Child-Pages */
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), OnSubPageResultChanged);

        }

    }
}
