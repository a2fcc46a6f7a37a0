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
            SubPagesContainer = mainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(firstTabItem, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            CreatePageForTabsheet(secondTabItem, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(thirdTabItem, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(fourthTabItem, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(fifthTabItem, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(sixthTabItem, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
