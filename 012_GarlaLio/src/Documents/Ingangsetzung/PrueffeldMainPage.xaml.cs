using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;



namespace GarlaLio.Documents.Ingangsetzung
{
    /// <summary>
    /// PrueffeldMainPage page
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {

            // InitializeComponent must run first, because InitText and InitResult use MainTabs,
            // which is only assigned once the XAML is loaded.
            InitializeComponent();
            SubPagesContainer = MainTabs;
        }

        public override void InitPage()
        {
            base.InitPage();

            // The base setup runs first. The inherent-risk tab gets its own handler, while the
            // five other sub-pages share OnSubPageResultChanged, following the tab order in XAML.
            CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));

        }

    }  // end of public partial class PrueffeldMainPage

}
