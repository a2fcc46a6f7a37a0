using GalaSoft.MvvmLight.Command;
using MinoTia;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Interface;

namespace GarlaLio.Documents.AnteileAnVerbUF
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        #region Construction
        public PrueffeldMainPage()
        {
            InitializeComponent();
            SubPagesContainer = MainTabControl;

        }

        public override void InitPage()
        {

            base.InitPage();
            CreatePageForTabsheet(InherentRiskTabItem, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            CreatePageForTabsheet(SubPageTabItem1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTabItem2, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTabItem3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTabItem4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            CreatePageForTabsheet(SubPageTabItem5, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
        #endregion
    }
}
