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
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageFourTab, typeof(AusleihungenAnGesellschafter.EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
