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
            AddNavigationLinks(MainTabControl);
        }

        public override void InitPage()
        {
            AddCollapsedVisibilityChangedEvent(this);

            AttachEventToScreen(InherentRiskTab,
                typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);

            AttachEventToScreen(ControlTab,
                typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);

            AttachEventToScreen(ActionPlanTab,
                typeof(KontrollRisikoPage), OnSubPageResultChanged);

            AttachEventToScreen(ReviewTab,
                typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);

            AttachEventToScreen(SummaryTab,
                typeof(EinzelfallPruefungPage), OnSubPageResultChanged);

            AttachEventToScreen(DocumentTab,
                typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
