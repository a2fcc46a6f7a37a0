using System.Windows;
using System.Windows.Controls;
using static GarlaLio.Documents.DefaultAktionSetting;

namespace GarlaLio.Documents.AktiveRAP
{
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();

            InitStyle(this, BLAaktiv);

            IBindFertig(this, MainTabs);
        }

        public override void InitPage()
        {
            InitializeComponents();

            IBind(this, FirstTab,  typeof(InhaerentesRisikoPage),
                OnInhaerentesRisikoResultChanged);
            IBind(this, SecondTab, typeof(InhaerentesRisikoZielePage),
                OnSubPageResultChanged);
            IBind(this, ThirdTab,  typeof(KontrollRisikoPage),
                OnSubPageResultChanged);
            IBind(this, FourthTab, typeof(FehlerrisikoRisikoPage),
                OnSubPageResultChanged);
            IBind(this, FifthTab,  typeof(EinzelfallPruefungPage),
                OnSubPageResultChanged);
            IBind(this, SixthTab,  typeof(ApDeckblattPage),
                OnSubPageResultChanged);
        }
    }
}
