using System.Windows.Controls;
using System.Windows;

namespace GarlaLio.Documents.AusleihungenAnBeteiligungsunternehmen
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SetHandlers(true);
            SetTabItemMainTabControl(mainTabControl);
        }

        public override void InitPage()
        {
            InitDocument();

            SetResultSubPageHandler(firstTabItem, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            SetResultSubPageHandler(secondTabItem, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            SetResultSubPageHandler(thirdTabItem, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            SetResultSubPageHandler(fourthTabItem, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            SetResultSubPageHandler(fifthTabItem, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            SetResultSubPageHandler(sixthTabItem, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
