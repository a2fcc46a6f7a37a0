using GarlaLio.Documents.SonstigeRST;

namespace GarlaLio.Documents.SonstigeVerb
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(ControlRiskTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            CreatePageForTabsheet(ProbabilityTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(MitigationTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(ReviewTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(ClosureTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
