using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.TechnischeAnlagenUndMaschinen
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region Construktor

        public PrueffeldMainPage()
        {
            InitializeComponent();
            SetIsEnabled(true);
            RegisterTabControl(MainTabControl);
        }

        #endregion


        #region Methods


        public override void InitPage()
        {
            InitSubPages();

            //InhaerentesRisiko Anzeige der Daten...


            AddLink(InherentRiskTab, typeof(InhaerentesRisikoPage), (RoutedEventHandler)OnInhaerentesRisikoResultChanged);
            AddLink(SubPageTab1, typeof(InhaerentesRisikoZielePage), (RoutedEventHandler)OnSubPageResultChanged);
            AddLink(SubPageTab2, typeof(KontrollRisikoPage), (RoutedEventHandler)OnSubPageResultChanged);
            AddLink(SubPageTab3, typeof(FehlerrisikoRisikoPage), (RoutedEventHandler)OnSubPageResultChanged);
            AddLink(SubPageTab4, typeof(EinzelfallPruefungPage), (RoutedEventHandler)OnSubPageResultChanged);
            AddLink(SubPageTab5, typeof(ApDeckblattPage), (RoutedEventHandler)OnSubPageResultChanged);
        }


        #endregion


    }
}
