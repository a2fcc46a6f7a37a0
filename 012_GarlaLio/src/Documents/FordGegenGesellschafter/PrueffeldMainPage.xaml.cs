using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.FordGegenGesellschafter
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            IhkConnectedEditing = true;
            InitTabControl(MainTabControl);
        }

        public override void InitPage()
        {
            ReloadIrResult();
            InitTabItem(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            InitTabItem(FirstSubPageTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            InitTabItem(SecondSubPageTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            InitTabItem(ThirdSubPageTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            InitTabItem(FourthSubPageTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            InitTabItem(FifthSubPageTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
