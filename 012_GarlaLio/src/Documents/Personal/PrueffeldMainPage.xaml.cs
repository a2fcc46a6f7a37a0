using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Personal
{
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            InitWatermark(MainTabControl, !BasicData.IsTest);
            WpPageDependencyMapper.Instance.AddPage(this, MainTabControl);
        }

        public override void InitPage()
        {
            base.InitPage();
            WpPageDependencyMapper.AddChangedHandler(this, InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            WpPageDependencyMapper.AddChangedHandler(this, SubPageTabOne, typeof(InhaerentesRisikoZielePageGuV), OnSubPageResultChanged);
            WpPageDependencyMapper.AddChangedHandler(this, SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            WpPageDependencyMapper.AddChangedHandler(this, SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            WpPageDependencyMapper.AddChangedHandler(this, SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            WpPageDependencyMapper.AddChangedHandler(this, SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }

        protected override WpBasicPage GetInhaerentesRisikoZielePage()
        {
            return GetPage("");
        }
    }
}
