using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface;

namespace GarlaLio.Documents.SonstigeRST {
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage {
        public PrueffeldMainPage() {
            InitializeComponent();
            SetContentType(WpSoftInterface.WpSoftContentType.RISIKEN, true);
            EventHelper.WpEventTVE.AddEventSource(MainTabControl);
        }

        public override void InitPage() {
            base.InitPage();
            EventHelper.WpEventTVE.AddEventHandler(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            EventHelper.WpEventTVE.AddEventHandler(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            EventHelper.WpEventTVE.AddEventHandler(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            EventHelper.WpEventTVE.AddEventHandler(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            EventHelper.WpEventTVE.AddEventHandler(SubPageFourTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            EventHelper.WpEventTVE.AddEventHandler(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    } 
}
