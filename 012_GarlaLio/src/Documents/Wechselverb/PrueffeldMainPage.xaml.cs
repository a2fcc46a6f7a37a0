using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GarlaLio.Documents.Wechselverb
{
    /// <summary>
    ///     Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage, IComponentConnector
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            KeepAlive = true;
            RegisterTabControl(MainTabs);
        }

        public override void InitPage()
        {
            base.InitPage();

            BindSubPage(FirstTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            BindSubPage(SecondTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            BindSubPage(ThirdTab, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            BindSubPage(FourthTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            BindSubPage(FifthTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            BindSubPage(SixthTab, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
