using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.VerbindlichkeitenGsr
{
    /// <summary>
    /// Interaktionslogik für PruefungsFeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            

            SubPagesContainer = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));

            CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
