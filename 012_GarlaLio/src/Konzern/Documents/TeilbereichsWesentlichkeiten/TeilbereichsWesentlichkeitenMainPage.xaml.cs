/*
 * Builds a tabbed page with one sub-page per group component, using stored components ordered by
 * Position. The Teilbereiche property loads that list once and caches it, so CanPageBeOpened and
 * InitPage work on the same list. InitPage first deletes stored form fields that belong to no
 * listed component. It then creates, initialises and loads a TeilbereichsWesentlichkeitenSubPage
 * for each active, named component, registers it in Pages and adds it as a tab.
 */
using LinqToDB;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Documents;
using GarlaLio.Konzern.Models;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Konzern.Documents.TeilbereichsWesentlichkeiten
{
    /// <summary>
    /// Interaktionslogik für TeilbereichsWesentlichkeitenMainPage.xaml
    /// </summary>
    public partial class TeilbereichsWesentlichkeitenMainPage : WpBasicPage
    {
        /// <summary>
        /// Cache behind Teilbereiche, null until the property is first read and never reset in this
        /// class, so one page instance keeps the component list it loaded first.
        /// </summary>
        private List<Subsidiary> teilbereiche;

        private List<Subsidiary> Teilbereiche
        {
            get
            {
                if (teilbereiche == null)
                {
                    teilbereiche = Result.GetAvailableSubsidiariesOnWpBasicPage("KonzernrechnungslegungspflichtPage", this, WpPersistenceId.Subsidiaries).ToList();

                    // This assignment replaces the list from the line above, so the components
                    // shown are the stored ones, sorted by Position so tab order and the
                    // first-tab rule below stay stable.
                    teilbereiche = Result.GetAvailableSubsidiariesOnWpBasicPage("PruefungJahresabschluesseKonzernUPage", this, WpPersistenceId.SegmentAuditor)
                        .OrderBy((Subsidiary c) => c.Position).ToList();
                }

                return teilbereiche;
            }
        }

        public override bool HasCollapsibleAttachments => true;

        public TeilbereichsWesentlichkeitenMainPage()
        {
            InitializeComponent();
            SubPagesContainer = SubPageTabs;
        }

        public override bool CanPageBeOpened()
        {
            // All is also true for an empty list, so a page with no stored components is refused
            // as well.
            if (Teilbereiche.All((Subsidiary c) => c.Name.IsNullOrEmpty()))
            {
                SynMessageBox.ShowDialog(title: Konstanten.FrageAnwenderSicher, text: Konstanten.AlleTeilbereichsWesentlichkeitenDeaktiviert, buttons: SynMessageBoxButtons.YesNo, icon: SynMessageBoxIcons.Question);
                return false;
            }

            return base.CanPageBeOpened();
        }

        public override void InitPage()
        {
            base.InitPage();
            using (WpSoftDatabase wpSoftDB = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                wpSoftDB.DeleteForSegmentAuditor(this);
                foreach (WpFormalfeld item in wpSoftDB.ReadForSegmentAuditor(this))
                {
                    // A field is kept only if its ContextId equals some component Id as a string;
                    // with an empty component list every field read here is deleted, limited to
                    // the current Jahresabschluss.
                    if (Teilbereiche.All((Subsidiary c) => c.Id.ToString() != item.ContextId))
                    {
                        wpSoftDB.WpFormalfelders.Where((WpFormalfeld c) => 
                            c.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id 
                            && c.Id == item.Id)
                            .Delete();
                    }
                }
            }

            for (int i = 0; i < Teilbereiche.Count; i++)
            {
                Subsidiary subsidiary = Teilbereiche[i];
                // Deactivated or unnamed components get no tab and no sub-page, but they still
                // take up their index i.
                if (!subsidiary.IsDeactivated && !subsidiary.Name.IsNullOrEmpty())
                {
                    TabItem tabItem = new TabItem();
                    tabItem.IsTabStop = false;
                    tabItem.Header = subsidiary.Name;
                    TabItem tabItem2 = tabItem;
                    // The component Id is passed to CreateSubPage as a string; a result that is
                    // not a TeilbereichsWesentlichkeitenSubPage is skipped and adds no tab.
                    TeilbereichsWesentlichkeitenSubPage teilbereichsWesentlichkeitenSubPage = CreateSubPage(typeof(TeilbereichsWesentlichkeitenSubPage), subsidiary.Id.ToString(), null) as TeilbereichsWesentlichkeitenSubPage;
                    if (!(teilbereichsWesentlichkeitenSubPage != null))
                    {
                        continue;
                    }

                    // Subsidiary and ParentPage are set before InitPage and LoadPage below, so the
                    // sub-page already has them when it loads.
                    teilbereichsWesentlichkeitenSubPage.Subsidiary = subsidiary;
                    teilbereichsWesentlichkeitenSubPage.ParentPage = this;
                    Pages.Add(teilbereichsWesentlichkeitenSubPage);
                    tabItem2.Content = new Frame { Content = teilbereichsWesentlichkeitenSubPage };
                    tabItem2.Tag = teilbereichsWesentlichkeitenSubPage;
                    // A tab's page is initialised and loaded as WpBasicPage.CreatePageForTabsheet does it.
                    teilbereichsWesentlichkeitenSubPage.InitPage();
                    teilbereichsWesentlichkeitenSubPage.LoadPage();
                    UsedHoursInput obj = teilbereichsWesentlichkeitenSubPage.FindLogicalChildren<UsedHoursInput>().FirstOrDefault();
                    if (obj != null)
                    {
                        // The test uses the list index, not the tab count: if component 0 is
                        // deactivated, the first visible tab comes from i = 1 and keeps its
                        // UsedHoursInput visible.
                        if (i == 0)
                        {
                            obj.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            obj.Visibility = Visibility.Visible;
                        }
                    }

                    // Raised once for each added tab, so the main page's finished and approved
                    // flags are notified after its sub-pages exist.
                    DelayedNotifyPropertyChanged(() => IsMainPageFinished);
                    DelayedNotifyPropertyChanged(() => IsMainPageApproved);
                    SubPageTabs.Items.Add(tabItem2);
                }
            }

            // With no tabs added, only SelectedIndex is set; SelectedItem is assigned only when at
            // least one tab exists.
            SubPageTabs.SelectedIndex = 0;
            if (SubPageTabs.Items.Count > 0)
            {
                SubPageTabs.SelectedItem = SubPageTabs.Items.GetItemAt(0);
            }
        }
    }
}
