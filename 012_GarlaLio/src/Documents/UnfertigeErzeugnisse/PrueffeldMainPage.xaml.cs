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
            SetAreaText(ExtraInit);

        }


        public override void InitPage() {

            base.InitPage();

            /* Register Events to Child-Pages */
            RegisterResultChanged(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            RegisterResultChanged(SubPageTab1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            RegisterResultChanged(SubPageTab2, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            RegisterResultChanged(SubPageTab3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            RegisterResultChanged(SubPageTab4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            RegisterResultChanged(SubPageTab5, typeof(ApDeckblattPage), OnSubPageResultChanged);

        }

    }
}
