using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Anleihen
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region Constructors

        public PrueffeldMainPage()
        {
            InitializeComponent();
            InitSubPagesStaticHack(IsBlankPage);
            AddNotVorhandenButtonMittleresUndHoeheresRisiko(Instance);
        }



        #endregion // Constructors

        public override void InitPage()
        {
            base.InitPage();
            InitSubPage(InherentRisikoTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            InitSubPage(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            InitSubPage(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            InitSubPage(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            InitSubPage(SubPageFourTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            InitSubPage(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
