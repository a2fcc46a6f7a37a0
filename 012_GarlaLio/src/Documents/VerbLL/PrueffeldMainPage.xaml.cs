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

            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();
            this.CreatePageForTabsheet(FirstTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            this.CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(ThirdTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(FifthTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(SixthTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
