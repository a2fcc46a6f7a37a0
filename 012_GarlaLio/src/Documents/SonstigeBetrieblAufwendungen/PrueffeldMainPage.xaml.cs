using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.SonstigeBetrieblAufwendungen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            InitPage();
            InitTabMenu(MainTabControl);
        }

        public override void InitPage()
        {
            base.InitPage();
            InitTabItems(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            InitTabItems(FirstSubPageTab, typeof(InhaerentesRisikoZielePageGuV), OnSubPageResultChanged);
            InitTabItems(SecondSubPageTab, typeof(KontrollRisikoAufwendungenPage), OnSubPageResultChanged);
            InitTabItems(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            InitTabItems(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            InitTabItems(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }

        protected override WpBasicPage GetInhaerentesRisikoZielePage()
        {
            return new InhaerentesRisikoZielePage();
        }
    }
}
