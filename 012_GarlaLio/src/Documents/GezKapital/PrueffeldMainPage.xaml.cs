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
            // Passes true explicitly, unlike the equity-reserve main page, which relies on the
            // parameter's default.
            OverwriteCenterWhenEmpty(true);
            // MainTabControl is only assigned by InitializeComponent, so this must come after it.
            InitDockPanel(MainTabControl);
        }

        public override void InitPage()
        {
            base.InitPage();
            // Inherent risk is the only tab with its own handler; the other five share
            // OnSubPageResultChanged.
            SubscribeOnResultChanged(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            // The tab order here matches the TabItem order in the XAML, which follows the audit
            // steps.
            SubscribeOnResultChanged(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            SubscribeOnResultChanged(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            SubscribeOnResultChanged(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            SubscribeOnResultChanged(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            SubscribeOnResultChanged(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
