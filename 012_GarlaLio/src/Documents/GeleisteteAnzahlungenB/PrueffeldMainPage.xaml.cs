using System.Printing;
using System.Windows;
using System.Windows.Controls;
using SmoGeleisteteAnzahlungenB = GarlaLio.Documents.GeleisteteAnzahlungenB.GeleisteteAnzahlungenB;
using GarlaLio.Documents.Helpers;
#pragma warning disable 108

namespace GarlaLio.Documents.GeleisteteAnzahlungenB
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            InitPersistedSettings();
        }

        public override void InitPage()
        {
            base.InitPage();
            HelpfulRoutines.SetTabHeader(this, InhaerentesRisikoTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            HelpfulRoutines.SetTabHeader(this, SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            HelpfulRoutines.SetTabHeader(this, SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            HelpfulRoutines.SetTabHeader(this, SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            HelpfulRoutines.SetTabHeader(this, SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            HelpfulRoutines.SetTabHeader(this, SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }
    }
}
