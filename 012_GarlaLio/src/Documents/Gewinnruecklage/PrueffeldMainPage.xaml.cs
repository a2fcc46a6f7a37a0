using MinoTia;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;

namespace GarlaLio.Documents.Gewinnruecklage
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            // Uses the parameter's default, unlike the equity main page, which passes true.
            OverwriteCenterWhenEmpty();
            // This must follow InitializeComponent, because that call is what assigns
            // MainTabControl.
            InitDockPanel(MainTabControl);
        }

        public override void InitPage()
        {
            // Base initialization runs before any tab is subscribed to result changes.
            base.InitPage();
            // Inherent risk gets a dedicated handler; the remaining steps share
            // OnSubPageResultChanged.
            SubscribeOnResultChanged(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            SubscribeOnResultChanged(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            SubscribeOnResultChanged(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            SubscribeOnResultChanged(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            SubscribeOnResultChanged(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            SubscribeOnResultChanged(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
