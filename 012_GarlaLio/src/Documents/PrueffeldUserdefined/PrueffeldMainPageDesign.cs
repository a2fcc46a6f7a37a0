using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Extensions;

namespace GarlaLio.Documents.PrueffeldUserdefined
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            TabControl_Initialized(MainTabControl);
        }

        public override void InitPage()
        {
            InitMain();
            AddSubPageTab(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            AddSubPageTab(ControlTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            AddSubPageTab(MeasuresTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            AddSubPageTab(ReviewTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            AddSubPageTab(ConclusionTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            AddSubPageTab(SignatureTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }

    }
}
