using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.AktiveRAP
{
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();


            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(FirstTab,  typeof(InhaerentesRisikoPage),
                OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(SecondTab, typeof(InhaerentesRisikoZielePage),
                OnSubPageResultChanged);
            CreatePageForTabsheet(ThirdTab,  typeof(KontrollRisikoPage),
                OnSubPageResultChanged);
            CreatePageForTabsheet(FourthTab, typeof(FehlerrisikoRisikoPage),
                OnSubPageResultChanged);
            CreatePageForTabsheet(FifthTab,  typeof(EinzelfallPruefungPage),
                OnSubPageResultChanged);
            CreatePageForTabsheet(SixthTab,  typeof(ApDeckblattPage),
                OnSubPageResultChanged);
        }
    }
}
