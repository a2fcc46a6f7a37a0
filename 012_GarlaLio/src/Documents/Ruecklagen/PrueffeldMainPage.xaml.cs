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

            // in den Tabs sind auch normale Controls
            this.Skip_WpAutomaticConnect_to_WpcData_For(MainTabControl);



            if (IsXmlImportable())
            {
                //parst auch alle Tabs.
                this.ParseXml(MainTabControl);
            }
        }



        public override void InitPage()
        {
            base.InitPage();

            this.RegisterSubPageChanged(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            this.RegisterSubPageChanged(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            this.RegisterSubPageChanged(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            this.RegisterSubPageChanged(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            this.RegisterSubPageChanged(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            this.RegisterSubPageChanged(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
