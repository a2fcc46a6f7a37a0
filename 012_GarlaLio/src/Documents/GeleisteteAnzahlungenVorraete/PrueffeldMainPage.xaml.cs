using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;

namespace GarlaLio.Documents.GeleisteteAnzahlungenVorraete
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            AnonymizeSelectionChangeEventContentTextBoxes(false);
            AddPageTabitem(this.MainTabs);
        }

        public override void InitPage()
        {
            base.InitPage();


            AddSubPageEvents(this.InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(this.OnInhaerentesRisikoResultChanged));
            AddSubPageEvents(this.SubPageOneTab, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(this.OnSubPageResultChanged));
            AddSubPageEvents(this.SubPageTwoTab, typeof(KontrollRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged));
            AddSubPageEvents(this.SubPageThreeTab, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(this.OnSubPageResultChanged));
            AddSubPageEvents(this.SubPageFourTab, typeof(EinzelfallPruefungPage), new RoutedEventHandler(this.OnSubPageResultChanged));
            AddSubPageEvents(this.SubPageFiveTab, typeof(ApDeckblattPage), new RoutedEventHandler(this.OnSubPageResultChanged));
        }
    }
}
