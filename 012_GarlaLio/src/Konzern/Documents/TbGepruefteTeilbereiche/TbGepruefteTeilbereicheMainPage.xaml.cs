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
            this.PrintOptions.Orientation = PageOrientation.Landscape_Vertical_Horizontal;

            InitializeComponent();

            // These setup calls use SubPagesContainer2, so they must stay after
            // InitializeComponent.
            this.ForceSubTabHeadersAreVisible = false;

            // hier wird der Text angezeigt, wenn wir im MultiPage-Mode
            // sind
            this.SubPagesContainer = SubPagesContainer2;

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

            this.CreatePageForTabsheet(RelevanzTabItem, typeof(RelevanzTeilbereichPage), OnRelevanzResultChanged);

            // The relevance tab starts selected.
            RelevanzTabItem.IsSelected = true;

            // No page class KonzernpruefungsteamTeilbereichsprueferPage exists in the program, so this tab stays empty:
            // this.SetSubPageInfo(SubPageTabItem1, typeof(KonzernpruefungsteamTeilbereichsprueferPage), OnSubPageResultChanged);

            this.CreatePageForTabsheet(SubPageTabItem2, typeof(EigenschaftenTeilbereichsprueferPage), OnSubPageResultChanged);

            this.CreatePageForTabsheet(SubPageTabItem3, typeof(AnleitungTeilbereichsprueferPage), OnSubPageResultChanged);

            this.CreatePageForTabsheet(SubPageTabItem4, typeof(TeilbereichsWesentlichkeitenPage), OnSubPageResultChanged);

            // SubPageTabItem5 and SubPageTabItem7 get subpage info only with the revision module;
            // without it they carry no page.
            if (AppModules.ModRevision)
            {
                this.CreatePageForTabsheet(SubPageTabItem5, typeof(TeilbereichsprueferPage), OnSubPageResultChanged);
            }

            this.CreatePageForTabsheet(SubPageTabItem6, typeof(NutzungTaetigkeitTeilbereichsprueferPage), OnSubPageResultChanged);

            if (AppModules.ModRevision)
            {
                this.CreatePageForTabsheet(SubPageTabItem7, typeof(WeitereAnforderungenRelevanteTeilbereichePage), OnSubPageResultChanged);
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

            // The audit-team page (KonzernpruefungsteamTeilbereichsprueferPage) exists nowhere in the
            // program and its tab stays empty, so there is no such child to force-save:
            // KonzernpruefungsteamTeilbereichsprueferPage kgPage =
            //     this.GetChildPage() as KonzernpruefungsteamTeilbereichsprueferPage;
            //
            // if (kgPage != null)
            // {
            //     kgPage.ForceSave();
            // }
        }

        /// <summary>
        /// Selection also fires when the tab control first selects a tab, so the usage subpage's
        /// preset answers are read again from the other tabs whenever it becomes the current child;
        /// any other current child is left untouched.
        /// </summary>
        private void tcSubPagesContainer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NutzungTaetigkeitTeilbereichsprueferPage nutzungTaetigkeitTeilbereichsprueferPage =
                this.GetActivePage() as NutzungTaetigkeitTeilbereichsprueferPage;

            if (nutzungTaetigkeitTeilbereichsprueferPage != null)
            {
                nutzungTaetigkeitTeilbereichsprueferPage.UpdateChecks();
            }
        }
    }
}
