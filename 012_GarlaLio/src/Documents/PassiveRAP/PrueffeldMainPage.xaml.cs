using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace GarlaLio.Documents.PassiveRAP
{
    /// <summary>
    /// Interaction logic PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            Loaded += PrueffeldMainPage_Loaded;
            LoadCustomerSpecificPage(CustomerSpecificPageOnTabIndex.NoPageTabIndex);
        }

        public override void InitPage()
        {
            base.InitPage();
            InitSubPage(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            InitSubPage(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            InitSubPage(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            InitSubPage(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            InitSubPage(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            InitSubPage(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
