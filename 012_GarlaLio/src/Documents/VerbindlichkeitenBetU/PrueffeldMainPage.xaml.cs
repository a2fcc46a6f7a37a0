namespace GarlaLio.Documents.VerbindlichkeitenBetU
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml.
    /// </summary>
    #region
    using Microsoft.Practices.Prism.Commands;
    using Unity;
    using System.Windows;
    using System.Windows.Controls;
    using GarlaLio.Interface;
    #endregion
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            this.InitializeComponent();
            // The model is built before the service because the service takes it; DevMode is
            // compared with true so that a null value counts as off.
            this.Model = new VerbindlichkeitenBetUPruefFeldModel(this, (Securities.DevMode == true));
            this.Service = new PrueffeldService(this.Model, this.MainTabControl);
        }

        #region IMainContent
        public override void InitPage()
        {
            // Base initialisation runs first, before any sub-page is loaded into a tab.
            base.InitPage();

            // The first tab alone gets its own result handler; the other five tabs share one
            // handler for result changes.
            QuickPageSwitch(this.InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(this.OnInhaerentesRisikoResultChanged));
            QuickPageSwitch(this.SubPageTabA, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(this.OnSubPageResultChanged));
            QuickPageSwitch(this.SubPageTabB, typeof(VerbindlichkeitenKontrollRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged));
            QuickPageSwitch(this.SubPageTabC, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged));
            QuickPageSwitch(this.SubPageTabD, typeof(VerbindlichkeitenEinzelfallPage), new RoutedEventHandler(this.OnSubPageResultChanged));
            QuickPageSwitch(this.SubPageTabE, typeof(ApDeckblattPage), new RoutedEventHandler(this.OnSubPageResultChanged));
        }
        #endregion
    }
}
