using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AusleihungenAnVerbUnternehmen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage, IComponentConnector
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            PdfLandscapePage = true;
            WpTabContol = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            AddWpPage(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            AddWpPage(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            AddWpPage(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            AddWpPage(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            AddWpPage(SubPageFourTab, typeof(AusleihungenAnGesellschafter.EinzelfallPruefungPage), OnSubPageResultChanged);
            AddWpPage(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
