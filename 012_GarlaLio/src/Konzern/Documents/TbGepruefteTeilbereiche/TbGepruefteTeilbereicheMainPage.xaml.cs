using log4net;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Controls;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche
{
    /// <summary>
    /// Interaction logic for TbGepruefteTeilbereicheMainPage.xaml
    /// </summary>
    public partial class TbGepruefteTeilbereicheMainPage : ContextMainBasicPage
    {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public TbGepruefteTeilbereicheMainPage() : base()
        {
            if (logger.IsDebugEnabled) { logger.Debug("TbGepruefteTeilbereicheMainPage - ctor..."); }

            // Orientation is set before InitializeComponent, ahead of building the page content.
            this.SetPageOrientation(PageOrientation.Landscape_Vertical_Horizontal);

            InitializeComponent();

            // These setup calls use SubPagesContainer2, so they must stay after
            // InitializeComponent.
            this.AutoSubPageTitleVisibility(this);

            // hier wird der Text angezeigt, wenn wir im MultiPage-Mode
            // sind
            this.InitMultipageChilds(SubPagesContainer2);

            // init subpages, die mit einem Default-Wert beginnen
            // können.
            this.InitDefaultSubPage(true);

            // Keine Ahnung, ob das jemals umgesetzt werden wird, aber es gibt für Wirtschaftsprüfungs- 
            // gesellschaften jetzt nur noch ein Prüfungsteam-Dokument, in dem Kg und TbPr aufgegangen sind.
            this.SetSkipChildPages(AppModules.Company.IsWpg );

            if (logger.IsDebugEnabled) { logger.Debug("...TbGepruefteTeilbereicheMainPage - ctor"); }
        }


        public override void InitPage()
        {
            if (logger.IsDebugEnabled) { logger.Debug("TbGepruefteTeilbereicheMainPage - InitPage..."); }

            // The relevance result is set before the relevance tab is wired to its change handler
            // and selected.
            this.SetRelevanzErgebnis();

            this.SetSubPageInfo(RelevanzTabItem, typeof(RelevanzTeilbereichPage), OnRelevanzResultChanged);

            // The relevance tab starts selected.
            RelevanzTabItem.IsSelected = true;

            this.SetSubPageInfo(SubPageTabItem1, typeof(KonzernpruefungsteamTeilbereichsprueferPage), OnSubPageResultChanged);

            this.SetSubPageInfo(SubPageTabItem2, typeof(EigenschaftenTeilbereichsprueferPage), OnSubPageResultChanged);

            this.SetSubPageInfo(SubPageTabItem3, typeof(AnleitungTeilbereichsprueferPage), OnSubPageResultChanged);

            this.SetSubPageInfo(SubPageTabItem4, typeof(TeilbereichsWesentlichkeitenPage), OnSubPageResultChanged);

            // SubPageTabItem5 and SubPageTabItem7 get subpage info only with the revision module;
            // without it they carry no page.
            if (AppModules.ModRevision)
            {
                this.SetSubPageInfo(SubPageTabItem5, typeof(TeilbereichsprueferPage), OnSubPageResultChanged);
            }

            this.SetSubPageInfo(SubPageTabItem6, typeof(NutzungTaetigkeitTeilbereichsprueferPage), OnSubPageResultChanged);

            if (AppModules.ModRevision)
            {
                this.SetSubPageInfo(SubPageTabItem7, typeof(WeitereAnforderungenPage), OnSubPageResultChanged);
            }

            if (logger.IsDebugEnabled) { logger.Debug("...TbGepruefteTeilbereicheMainPage - InitPage"); }
        }

        /// <summary>
        /// Only the relevance result and the audit-team subpage are written here; the other tabs
        /// are not saved by this method.
        /// </summary>
        public override void SavePage()
        {
            this.SaveRelevanzErgebnis();

            // GetChildPage returns the current child, so the audit-team page is force-saved only
            // when it is that child.
            KonzernpruefungsteamTeilbereichsprueferPage kgPage =
                this.GetChildPage() as KonzernpruefungsteamTeilbereichsprueferPage;

            if (kgPage != null)
            {
                kgPage.ForceSave();
            }
        }

        /// <summary>
        /// Selection also fires when the tab control first selects a tab, so the grid is rebuilt
        /// whenever the usage subpage becomes the current child; any other current child is left
        /// untouched.
        /// </summary>
        private void tcSubPagesContainer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NutzungTaetigkeitTeilbereichsprueferPage nutzungTaetigkeitTeilbereichsprueferPage =
                this.GetChildPage() as NutzungTaetigkeitTeilbereichsprueferPage;

            if (nutzungTaetigkeitTeilbereichsprueferPage != null)
            {
                nutzungTaetigkeitTeilbereichsprueferPage.InitBereichsprueferDataGrid();
            }
        }
    }
}
