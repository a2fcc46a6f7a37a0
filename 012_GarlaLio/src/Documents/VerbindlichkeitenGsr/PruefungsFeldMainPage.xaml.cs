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
            
            CheckRights(true);

            InitSubControlsStyle(MainTabControl);
        }

        public override void InitPage()
        {
            base.InitPage();
            CheckBoxResultHelpers.InitSubPageResultCheckBox(this, InherentRiskTab, typeof(InhaerentesRisikoPage), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));

            CheckBoxResultHelpers.InitSubPageResultCheckBox(this, SubPageTab1, typeof(InhaerentesRisikoZielePage), new RoutedEventHandler(OnSubPageResultChanged));
            CheckBoxResultHelpers.InitSubPageResultCheckBox(this, SubPageTab2, typeof(KontrollRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CheckBoxResultHelpers.InitSubPageResultCheckBox(this, SubPageTab3, typeof(FehlerrisikoRisikoPage), new RoutedEventHandler(OnSubPageResultChanged));
            CheckBoxResultHelpers.InitSubPageResultCheckBox(this, SubPageTab4, typeof(EinzelfallPruefungPage), new RoutedEventHandler(OnSubPageResultChanged));
            CheckBoxResultHelpers.InitSubPageResultCheckBox(this, SubPageTab5, typeof(ApDeckblattPage), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
