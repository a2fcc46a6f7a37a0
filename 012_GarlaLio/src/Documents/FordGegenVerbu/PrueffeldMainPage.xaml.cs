using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;

namespace GarlaLio.Documents.FordGegenVerbu
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage () {
            InitializeComponent();
            Initialized = true;
            _tabControl = MainTabControl;
        }

        public override void InitPage () {
            ClearPrefixListeners();
            AddPrefixListener(InherentRiskTab,typeof(InhaerentesRisikoPage),new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            AddPrefixListener(SubPageTab1,typeof(InhaerentesRisikoZielePage),new RoutedEventHandler(OnSubPageResultChanged));
            AddPrefixListener(SubPageTab2,typeof(KontrollRisikoPage),new RoutedEventHandler(OnSubPageResultChanged));
            AddPrefixListener(SubPageTab3,typeof(FehlerrisikoRisikoPage),new RoutedEventHandler(OnSubPageResultChanged));
            AddPrefixListener(SubPageTab4,typeof(EinzelfallPruefungPage),new RoutedEventHandler(OnSubPageResultChanged));
            AddPrefixListener(SubPageTab5,typeof(ApDeckblattPage),new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
