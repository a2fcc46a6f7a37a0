using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.SoPoMitRLAnteil
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            ControlsHelper.SetupControls(this, config.WpInitializeComponentDisabled);
            ControlsHelper.SetTabControl(this, MainTabs);
        }

        public override void InitPage()
        {
            Utils.InitPage(this);
            SetupTabPage(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            SetupTabPage(ControlRiskTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            SetupTabPage(MitigationTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            SetupTabPage(ResultTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            SetupTabPage(ConclusionTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            SetupTabPage(SummaryTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
