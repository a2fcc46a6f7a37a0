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
            InitText(this, false);
            InitResult(this, MainTabs);
        }

        public override void InitPage()
        {
            base.InitPage();

            // The base setup runs first. The inherent-risk tab gets its own handler, while the
            // five other sub-pages share OnSubPageResultChanged, following the tab order in XAML.
            AddPageResult(this, InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));
            AddPageResult(this, SubPageTab1, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            AddPageResult(this, SubPageTab2, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            AddPageResult(this, SubPageTab3, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            AddPageResult(this, SubPageTab4, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            AddPageResult(this, SubPageTab5, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));

        }

    }  // end of public partial class PrueffeldMainPage

}
