using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.VerbKI;

namespace GarlaLio.Documents.VerbLL
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();

            this.InitializeHover(IsProfessional);
            this.InitializeTabs(MainTabs);
        }

        public override void InitPage()
        {
            InitializePage(this);
            this.RegisterHover(FirstTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            this.RegisterHover(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            this.RegisterHover(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            this.RegisterHover(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            this.RegisterHover(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            this.RegisterHover(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
