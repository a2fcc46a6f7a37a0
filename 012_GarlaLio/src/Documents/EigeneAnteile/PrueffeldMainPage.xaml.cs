using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.EigeneAnteile
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            IsInlineGroupBoxStyle = true;
            FillAllTabsControlArr(MainTabs);
        }

        public override void InitPage()
        {
            base.InitPage();

            REUTabPageSetResultChangedsEvents(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            REUTabPageSetResultChangedsEvents(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            REUTabPageSetResultChangedsEvents(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            REUTabPageSetResultChangedsEvents(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            REUTabPageSetResultChangedsEvents(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            REUTabPageSetResultChangedsEvents(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
