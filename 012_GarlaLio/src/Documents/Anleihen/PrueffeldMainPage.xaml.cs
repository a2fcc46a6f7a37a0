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
        }



        #endregion // Constructors

        public override void InitPage()
        {
            base.InitPage();
            CreatePageForTabsheet(InherentRisikoTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTwoTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageFourTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
