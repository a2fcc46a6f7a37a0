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
            CustomInit(true);
            PageTabControl = MainTabControl;

        }

        public override void InitPage()
        {

            base.InitPage();
            AddResultSubscription(InherentRiskTabItem, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            AddResultSubscription(SubPageTabItem1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            AddResultSubscription(SubPageTabItem2, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            AddResultSubscription(SubPageTabItem3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            AddResultSubscription(SubPageTabItem4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            AddResultSubscription(SubPageTabItem5, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
        #endregion
    }
}
