/*
 * Ties a main page to the sub-pages it holds in Pages and keeps their stored results and tab
 * markers in step. The constructor waits on a background worker until the page reports itself
 * initialized. It then subscribes to every sub-page's PageSaved event and reloads all sub-page
 * results; later saves reload only the sub-pages selected by context id. Result-changed handlers
 * move the aggregated warning mark between tabs and, for the inherent risk page, enable and
 * refresh dependent tabs once initialization is done. Opening is refused when the loaded
 * Syncfusion DocIO assembly is below major version 16.
 */
using log4net;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using MinoTia;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Helpers;


namespace GarlaLio.Documents
{
    #region public class PrueffeldMainBasicPage : WpBasicPage

    public partial class PrueffeldMainBasicPage : WpBasicPage
    {
        /// <summary>
        /// One logger for the type, named from the declaring type found by reflection, so derived
        /// pages log under this class's name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region public override bool HasCollapsibleAttachments

        /// <summary>
        /// This page reports that its attachments cannot be collapsed.
        /// </summary>
        public override bool HasCollapsibleAttachments => false;
        #endregion


        #region public PrueffeldMainBasicPage()

        public PrueffeldMainBasicPage()
        {
            // The wait for initialization runs on a worker thread so the constructor can return
            // before the page is ready.
            var worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            // Both handlers are attached before RunWorkerAsync, so the completion cannot be raised
            // before it is observed.
            worker.RunWorkerCompleted += BackgroundWorkerCompleted;
            worker.DoWork += BackgroundWorkerDoWork;
            // When this runs on the WPF UI thread, BackgroundWorker raises RunWorkerCompleted back
            // on that thread, so BackgroundWorkerCompleted can touch sub-pages directly.
            worker.RunWorkerAsync();

            // Logged as soon as the wait has started; the sub-page wiring happens later, on
            // completion.
            Logger.Debug(LoggingHelper.ConstructorCalled(GetType(), this));
        }
        #endregion


        #region private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)

        /// <summary>
        /// Shared by the constructor's worker and by the waiter in
        /// OnInhaerentesRisikoResultChanged; it blocks only the worker thread it runs on.
        /// </summary>
        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Polls every 100 ms with no timeout: if initialization takes 350 ms, the loop sleeps
            // four times. If IsPageInitialized never becomes true, the worker never completes and
            // the follow-up work never runs.
            while(!IsPageInitialized)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
        #endregion


        #region private void BackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

        /// <summary>
        /// Runs once per instance, after the wait, so Pages is read only after the page reports
        /// itself initialized.
        /// </summary>
        private void BackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Listeners are attached first, then every sub-page reloads its stored result, because
            // RefreshSubPages receives no context id.
            RegisterOnPageSaved();
            RefreshSubPages(this);
        }
        #endregion


        #region private void RegisterOnPageSaved()

        private void RegisterOnPageSaved()
        {
            // Null entries in Pages are skipped, and since this runs once, each sub-page gets a
            // single subscription.
            foreach(var page in Pages)
            {
                if(page != null)
                {
                    page.PageSaved += OnPageSaved;
                }
            }
        }
        #endregion


        #region private void OnPageSaved(object sender, RoutedEventArgs e)

        /// <summary>
        /// Chooses which sub-pages to reload from the type of the page that was saved. The final
        /// call reloads the PrueffeldAP sub-pages for any sender, including senders that match none
        /// of the branches.
        /// </summary>
        private void OnPageSaved(object sender, RoutedEventArgs e)
        {
            if(sender is InhaerentesRisikoPage)
            {
                // Saving the inherent risk page also reloads the risk target pages, not only
                // PrueffeldAP.
                RefreshSubPages(this, "RisikoZielbestimmung");
                RefreshSubPages(this, "PrueffeldAP");
            }
            else if(sender is GarlaLio.Documents.FehlerrisikoRisikoPage)
            {
                RefreshSubPages(this, "PrueffeldAP");
                RefreshSubPages(this, "PrueffeldAP");
            }
            else if(sender is Konzessionen.EinzelfallPruefungPage)
            {
                RefreshSubPages(this, "PrueffeldAP");
            }

            RefreshSubPages(this, "PrueffeldAP");
        }
        #endregion


        #region protected TabItem GetTabItemByName(string name)

        /// <summary>
        /// Searches this page's logical children for tab items and returns the first one whose Name
        /// equals name, or null if none does, for example for "TabItemSchwerpunkt".
        /// </summary>
        protected TabItem GetTabItemByName(string name)
        {
            var tabItems = this.FindLogicalChildren<TabItem>();
            return tabItems.FirstOrDefault(tabItem => tabItem.Name == name);
        }
        #endregion


        #region public override bool CanPageBeOpened()

        public override bool CanPageBeOpened()
        {
            // Takes the major part of the version of the assembly that defines WordDocument.
            double? majorVersion = Version.Parse(typeof(Syncfusion.DocIO.DLS.WordDocument).Assembly.GetName().Version.ToString()).Major;
            // Example: a DocIO assembly version 15.x gives 15, so the German warning asking for an
            // upgrade is shown and false is returned. Version 16.x or higher defers to the base
            // check.
            if(majorVersion == null || majorVersion < 16)
            {
                SynMessageBox.Show("Um diese Komponente nutzen zu können ist ein Upgrade erforderlich.\n\nBitte wägen Sie mit Ihrem Northwind-Betreuer ab, ob dies ggf. für noch weitere Komponenten sinnvoll sein kann.",
                                            "Information", MessageBoxButton.OK, SynMessageBoxIcons.Warning);
                return false;
            }

            return base.CanPageBeOpened();
        }
        #endregion


        #region protected void OnSubPageResultChanged(object sender, RoutedEventArgs e)

        /// <summary>
        /// Synchronized locks the instance for the whole call, so result changes arriving from
        /// several threads are handled one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void OnSubPageResultChanged(object sender, RoutedEventArgs e)
        {
            Logger.Debug(LoggingHelper.MethodCalled(MethodBase.GetCurrentMethod().Name, GetType().Name));

            var page = sender as WpBasicPage;

            if(page != null)
            {
                // Collects all tab items of the sender page, not of this page.
                var aggregatedWarningTabItems = page.FindLogicalChildren<TabItem>().ToList();

                if(aggregatedWarningTabItems.Any())
                {
                    // The mark is cleared on every tab first, so at most one tab carries it
                    // afterwards. If this page is not yet initialized, none carries it.
                    aggregatedWarningTabItems.ToList().ForEach(tabItem => SetIsAggregatedWarningTab(tabItem, false));

                    if(IsPageInitialized)
                    {
                        // Picks the first tab whose page is initialized. First throws when there
                        // is no such tab, so at least one tab's page must be initialized by now.
                        var myTabItem = aggregatedWarningTabItems.First(tabItem => GetPageOfTabItem(tabItem)?.IsPageInitialized == true);
                        var mergedPage = GetPageOfTabItem(myTabItem);
                        // The chosen tab gets the mark, its page re-checks whether it can be
                        // finished, and its header text is re-read from its binding.
                        SetIsAggregatedWarningTab(myTabItem, true);
                        mergedPage?.CheckCanBeFinished();
                        UpdateText4TabItemHeader(myTabItem);
                    }
                }
            }

            Logger.Debug(LoggingHelper.MethodFinished(MethodBase.GetCurrentMethod().Name, GetType().Name));
        }
        #endregion


        #region protected void OnInhaerentesRisikoResultChanged(object sender, RoutedEventArgs e)

        protected void OnInhaerentesRisikoResultChanged(object sender, RoutedEventArgs e)
        {
            if(Logger.IsDebugEnabled)
            {
                Logger.Debug(LoggingHelper.MethodCalled("OnInhaerentesRisikoResultChanged()", GetType().Name));
            }

            // Only inherent risk senders are handled, and only while this page is not yet
            // initialized; once it is, the call just logs.
            var page = sender as InhaerentesRisikoPage;

            if(page != null)
            {
                if(!IsPageInitialized)
                {
                    // The delegate is built now but executed later on the dispatcher, after the
                    // wait, so it looks up the tabs as they exist at that time.
                    var workerThread = new System.Threading.ThreadStart(() =>
                                                                        {
                                                                            if (page != null)
                                                                            {
                                                                                // If this tab is not found, nothing else in the
                                                                                // delegate runs.
                                                                                var focusTabItem = GetTabItemByName("TabItemSchwerpunkt");
                                                                                if (focusTabItem != null)
                                                                                {
                                                                                    focusTabItem.IsEnabled = true;
                                                                                    // Variants 2, 3 and 4 share one block; any other
                                                                                    // value only leaves the focus tab enabled.
                                                                                    switch (page.RiscVariant)
                                                                                    {
                                                                                        case 2:
                                                                                        case 3:
                                                                                        case 4:
                                                                                            {
                                                                                                var einzelfallPruefung = GetTabItemByName("TabItemEinzelPruefungsfall");
                                                                                                if (einzelfallPruefung != null)
                                                                                                {
                                                                                                    var editable = this.IsEnabled;

                                                                                                    // false && editable is false whatever editable
                                                                                                    // holds, so the back-reference mark is cleared on
                                                                                                    // this tab.
                                                                                                    SetIsBackPageReference(einzelfallPruefung, false && editable);

                                                                                                    // After the mark changes, the single-case audit page
                                                                                                    // reloads its result and re-checks whether it can be
                                                                                                    // finished.
                                                                                                    EinzelfallPruefungPage.RefreshResult();
                                                                                                    EinzelfallPruefungPage.CheckCanBeFinished();

                                                                                                    if (Logger.IsWarnEnabled)
                                                                                                    {
                                                                                                        // Logs the variant and the tab's mark, for example
                                                                                                        // "RiskRange=3 // IsBackPageRef:False".
                                                                                                        Logger.Warn(string.Format("RiskRange={0} // IsBackPageRef:{1}", page.RiscVariant, GetIsBackPageReference(einzelfallPruefung)));
                                                                                                    }
                                                                                                }

                                                                                                // Same steps for the control procedure tab; its page
                                                                                                // is reached through the null-conditional operator.
                                                                                                var kontrollPage = GetTabItemByName("TabItemInholIntKontrollverfahren");
                                                                                                if (kontrollPage != null)
                                                                                                {
                                                                                                    var editable = this.IsEnabled;

                                                                                                    SetIsBackPageReference(kontrollPage, false && editable);
                                                                                                    KontrollRisikoPage?.RefreshResult();
                                                                                                    KontrollRisikoPage?.CheckCanBeFinished();

                                                                                                    if (Logger.IsWarnEnabled)
                                                                                                    {
                                                                                                        Logger.Warn(string.Format("RiskRange={0} // IsBackPageRef:{1}", page.RiscVariant, GetIsBackPageReference(kontrollPage)));
                                                                                                    }
                                                                                                }

                                                                                                // Same steps for the error risk tab.
                                                                                                var fehlerRisikoPage = GetTabItemByName("TabItemFehlerrisiko");
                                                                                                if (fehlerRisikoPage != null)
                                                                                                {
                                                                                                    var editable = this.IsEnabled;

                                                                                                    SetIsBackPageReference(fehlerRisikoPage, false && editable);
                                                                                                    FehlerrisikoRisikoPage?.RefreshResult();
                                                                                                    FehlerrisikoRisikoPage?.CheckCanBeFinished();

                                                                                                    if (Logger.IsWarnEnabled)
                                                                                                    {
                                                                                                        Logger.Warn(string.Format("RiskRange={0} // IsBackPageRef:{1}", page.RiscVariant, GetIsBackPageReference(fehlerRisikoPage)));
                                                                                                    }
                                                                                                }

                                                                                                break;
                                                                                            }

                                                                                        default:
                                                                                            {
                                                                                                break;
                                                                                            }
                                                                                    }
                                                                                }
                                                                            }
                                                                        });

                    // The wait runs on a worker, as the constructor's does, so the UI thread stays
                    // free to finish initialising this page; the tab update then runs on the dispatcher.
                    var waiter = new BackgroundWorker();
                    waiter.DoWork += BackgroundWorkerDoWork;
                    // Dispatcher.Invoke at Render priority runs the delegate synchronously on the
                    // UI thread, where the tab items live, and the completion handler waits until
                    // it has run.
                    waiter.RunWorkerCompleted += (s, a) => Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, workerThread);
                    waiter.RunWorkerAsync();
                }
            }
            
            if(Logger.IsDebugEnabled)
            {
                Logger.Debug(LoggingHelper.MethodFinished("OnInhaerentesRisikoResultChanged()", GetType().Name));
            }
        }
        #endregion



        #region private void UpdateText4TabItemHeader(TabItem tabItem)

        /// <summary>
        /// Re-reads the header text of the tab from its binding source.
        /// </summary>
        private void UpdateText4TabItemHeader(TabItem tabItem)
        {
            // If Header has no binding, the null-conditional operator skips the update.
            tabItem.GetBindingExpression(HeaderedContentControl.HeaderProperty)?.UpdateTarget();
        }
        #endregion


        #region public double? MaxFehlerrisiko

        /// <summary>
        /// The highest error risk of the audit area, read by the error risk page; nothing in this
        /// program sets it, so that page keeps its default.
        /// </summary>
        public double? MaxFehlerrisiko { get; set; }
        #endregion


        #region public WpBasicPage InhaerentesRisikoPage

        /// <summary>
        /// Each page property repeats the lookup on every read and yields null when no sub-page has
        /// that context id.
        /// </summary>
        public WpBasicPage InhaerentesRisikoPage => FindPageByContextId("InhaerentesRisiko");
        #endregion


        #region public WpBasicPage InhaerentesRisikoZielePage

        /// <summary>
        /// Goes through a virtual method so a derived page can choose a different context id.
        /// </summary>
        public WpBasicPage InhaerentesRisikoZielePage => GetInhaerentesRisikoZielePage();

        #endregion


        #region public WpBasicPage KontrollRisikoPage

        public WpBasicPage KontrollRisikoPage => FindPageByContextId(WpDocumentContextIds.KontrollRisiko);
        #endregion


        #region public WpBasicPage FehlerrisikoRisikoPage

        public WpBasicPage FehlerrisikoRisikoPage => FindPageByContextId(WpDocumentContextIds.FehlerrisikoRisiko);
        #endregion


        #region public WpBasicPage EinzelfallPruefungPage

        public WpBasicPage EinzelfallPruefungPage => FindPageByContextId("Einzelfallpruefung");
        #endregion


        #region public WpBasicPage ApDeckblattPage

        public WpBasicPage ApDeckblattPage => FindPageByContextId("AP_Deckblatt");
        #endregion


        #region protected virtual WpBasicPage GetInhaerentesRisikoZielePage()

        protected virtual WpBasicPage GetInhaerentesRisikoZielePage()
        {
            // By default the lookup uses the constant from WpDocumentContextIds.
            return FindPageByContextId(WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
        }
        #endregion


        #region private void RefreshSubPages(WpBasicPage page, string contextId = null)

        /// <summary>
        /// Reloads and re-applies the stored result of the page's sub-pages: all of them, or those
        /// created for the given context id.
        /// </summary>
        private void RefreshSubPages(WpBasicPage page, string contextId = null)
        {
            // A null contextId selects every non-null sub-page, while "PrueffeldAP" selects only
            // sub-pages with that id. The matches are copied with ToList first, so the loop does
            // not enumerate Pages while RefreshResult(true) runs.
            foreach(var subPage in page.Pages.Where(subPage => subPage != null && (contextId == null || subPage.ContextId == contextId)).ToList())
            {
                subPage.RefreshResult(true);
            }
        }
        #endregion


        #region tab markers (IsAggregatedWarningTab, IsBackPageReference)

        /// <summary>
        /// Marks the one tab of a sub-page that carries the aggregated warning.
        /// </summary>
        public static readonly DependencyProperty IsAggregatedWarningTabProperty =
            DependencyProperty.RegisterAttached("IsAggregatedWarningTab", typeof(bool), typeof(PrueffeldMainBasicPage), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false; OnSubPageResultChanged sets it to true on one tab and to false on the
        /// others.
        /// </summary>
        public static void SetIsAggregatedWarningTab(DependencyObject element, bool value) => element.SetValue(IsAggregatedWarningTabProperty, value);

        public static bool GetIsAggregatedWarningTab(DependencyObject element) => (bool)element.GetValue(IsAggregatedWarningTabProperty);

        /// <summary>
        /// Marks a tab whose page refers back to the inherent risk page.
        /// </summary>
        public static readonly DependencyProperty IsBackPageReferenceProperty =
            DependencyProperty.RegisterAttached("IsBackPageReference", typeof(bool), typeof(PrueffeldMainBasicPage), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false; the inherent risk handler sets it on the dependent tabs.
        /// </summary>
        public static void SetIsBackPageReference(DependencyObject element, bool value) => element.SetValue(IsBackPageReferenceProperty, value);

        public static bool GetIsBackPageReference(DependencyObject element) => (bool)element.GetValue(IsBackPageReferenceProperty);
        #endregion


        #region protected WpBasicPage FindPageByContextId(string contextId)

        protected WpBasicPage FindPageByContextId(string contextId)
        {
            // Returns the first match, so when context ids repeat, later sub-pages are never
            // returned; returns null when nothing matches.
            return Pages.FirstOrDefault(page => page.ContextId == contextId);
        }
        #endregion
    }
    #endregion
}
