using DocumentFormat.OpenXml.Bibliography;
using DocumentFormat.OpenXml.Math;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Ruecklagen
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            //alle wp_wpc_data felder sind automatisch verbunden
            InitializeComponent();

            SubPagesContainer = MainTabControl;
        }



        public override void InitPage()
        {
            base.InitPage();

            this.CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            this.CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            this.CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
