using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.FordLUL
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            AttachBackground(IsDemoPage);
            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(InherentRiskTab,
                typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);

            CreatePageForTabsheet(ControlTab,
                typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);

            CreatePageForTabsheet(ActionPlanTab,
                typeof(KontrollRisikoPage), OnSubPageResultChanged);

            CreatePageForTabsheet(ReviewTab,
                typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);

            CreatePageForTabsheet(SummaryTab,
                typeof(EinzelfallPruefungPage), OnSubPageResultChanged);

            CreatePageForTabsheet(DocumentTab,
                typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
