using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.AndereAnlagenUndMaschinen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SetInitialized(false);
            SetVerified(MainTabControl);
        }

        public override void InitPage()
        {
            base.InitPage();
            SetPageResultChanged(FirstTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            SetPageResultChanged(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            SetPageResultChanged(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            SetPageResultChanged(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            SetPageResultChanged(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            SetPageResultChanged(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
