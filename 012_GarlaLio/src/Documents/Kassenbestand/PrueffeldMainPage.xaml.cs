using GarlaLio.Documents.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Kassenbestand
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage 
    {
        /// <summary>
        /// Main screen for the cash-balance working paper; it hosts the six tabs and collects the
        /// results the risk and testing pages report.
        /// </summary>
        public PrueffeldMainPage()
        {
            InitializeComponent();             
            PageInit();
        }

        #region Methoden

        public override void InitPage()
        {
            base.InitPage();

            // The inherent-risk page gets its own handler so its result is handled apart from the
            // other tabs.
            this.cContent2Page(InherentRiskTab, new PruefPages.InhärentesRisikoPage(), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));

            // Each remaining tab reports through the shared handler, so a new tab needs only this
            // one call.
            this.cContent2Page(SecondTab, new PruefPages.InhaerentesRisikoZielePage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(ThirdTab, new KontrollRisikoPage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(FourthTab, new PruefPages.FehlerrisikoRisikoPage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(FifthTab, new EinzelfallPruefungPage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(SixthTab, new PruefPages.ApDeckblattPage(), new RoutedEventHandler(OnSubPageResultChanged));            
        }

        #endregion
    }
}
