using GarlaLio.Documents.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.KapitalRuecklage
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage
    {
        /// <summary>
        /// Main screen for the capital-reserve working paper; it hosts the same six tabs as the
        /// cash-balance screen.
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

            // The inherent-risk page gets its own handler; every other tab shares the common
            // handler below.
            this.cContent2Page(InherentRiskTab, new PruefPages.InhärentesRisikoPage(), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));

            this.cContent2Page(SecondTab, new PruefPages.InhaerentesRisikoZielePage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(ThirdTab, new KontrollRisikoPage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(FourthTab, new PruefPages.FehlerrisikoRisikoPage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(FifthTab, new EinzelfallPruefungPage(), new RoutedEventHandler(OnSubPageResultChanged));
            this.cContent2Page(SixthTab, new PruefPages.ApDeckblattPage(), new RoutedEventHandler(OnSubPageResultChanged));
        }
        #endregion

    }
}
