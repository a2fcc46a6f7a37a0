using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.SonstigeBetrieblAufwendungen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            InitPage();
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(FirstSubPageTab, typeof(InhaerentesRisikoZielePageGuV), OnSubPageResultChanged);
            CreatePageForTabsheet(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }

        protected override WpBasicPage GetInhaerentesRisikoZielePage()
        {
            return new InhaerentesRisikoZielePage();
        }
    }
}
