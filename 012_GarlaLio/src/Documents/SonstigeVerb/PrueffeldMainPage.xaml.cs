using GarlaLio.Documents.SonstigeRST;

namespace GarlaLio.Documents.SonstigeVerb
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            RegisterPageResultCollection(true);
            RegisterPageTab(MainTabs);
        }

        public override void InitPage()
        {
            base.InitPage();

            SetPageResultEvent(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            SetPageResultEvent(ControlRiskTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            SetPageResultEvent(ProbabilityTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            SetPageResultEvent(MitigationTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            SetPageResultEvent(ReviewTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            SetPageResultEvent(ClosureTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
