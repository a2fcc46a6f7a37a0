using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.DataAccess;


namespace GarlaLio.Documents.RohHilfsBetriebsstoffe
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage 
    {
        /// <summary>
        /// Code-behind for the raw materials and supplies test area page, with six tabs, each
        /// hosting one sub-page.
        /// </summary>
        public PrueffeldMainPage()
        {
            InitializeComponent();
           
            InitButtonState(IsPageResultOverridden);
            // The tab control is handed to the base page as its inner tab container.
            innerTab = MainTabControl;
        }

        public override void InitPage()
        {
            base.InitPage();
            // Only the inherent risk tab has its own result handler; the other five tabs share
            // OnSubPageResultChanged.
            AttachTab(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);

            AttachTab(SubPageOneTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            AttachTab(SubPageTwoTab, typeof(RohHilfsBetriebsstoffeKontrollRisikoPage), OnSubPageResultChanged);
            AttachTab(SubPageThreeTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            AttachTab(SubPageFourTab, typeof(RohHilfsEinzelfallPage), OnSubPageResultChanged);
            AttachTab(SubPageFiveTab, typeof(ApDeckblattPage), OnSubPageResultChanged);


        }
    }
}
