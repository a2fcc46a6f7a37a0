using log4net;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO.DLS.Convertors;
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

    public class PrueffeldMainBasicPage : WpBasicPage
    {
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region public override bool HasCollapsibleAttachments

        public override bool HasCollapsibleAttachments => false;
        #endregion


        #region public PrueffeldMainBasicPage()

        /// <summary>
        /// The background worker only waits until the page reports initialisation; the completion
        /// handler then runs on the thread that started it, so sub-page hooks and the first refresh
        /// happen after initialisation without blocking the constructor.
        /// </summary>
        public PrueffeldMainBasicPage()
        {
            var worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            worker.RunWorkerCompleted += BackgroundWorkerCompleted;
            worker.DoWork += BackgroundWorkerDoWork;
            worker.RunWorkerAsync();

            Logger.Debug(LoggingHelper.ConstructorCalled(GetType(), this));
        }
        #endregion


        #region private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)

        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Polls every 100 ms with no timeout, so the worker never finishes if initialisation
            // never completes.
            while(!IsInitalized)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
        #endregion


        #region private void BackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

        private void BackgroundWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handlers are attached once per page present at this point; pages added later are not
            // hooked.
            RegisterOnPageSaved();
            RefreshSubPages(this);
        }
        #endregion


        #region private void RegisterOnPageSaved()

        private void RegisterOnPageSaved()
        {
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
        /// Every save ends with a refresh of the PrueffeldAP pages, whatever the sender type, so
        /// that group is refreshed more than once for the recognised page types.
        /// </summary>
        private void OnPageSaved(object sender, RoutedEventArgs e)
        {
            // A save of the inherent risk page also refreshes the risk target pages, because they
            // depend on the risk value.
            if(sender is InhaerentesRisikoPage)
            {
                RefreshSubPages(this, "RisikoZielbestimmung");
                RefreshSubPages(this, "PrueffeldAP");
            }
            else if(sender is FehlerrisikoPage)
            {
                RefreshSubPages(this, "PrueffeldAP");
                RefreshSubPages(this, "PrueffeldAP");
            }
            else if(sender is KonzessionenEinzelfallPage)
            {
                RefreshSubPages(this, "PrueffeldAP");
            }

            RefreshSubPages(this, "PrueffeldAP");
        }
        #endregion


        #region protected TabItem GetTabItemByName(string name)

        protected TabItem GetTabItemByName(string name)
        {
            var tabItems = this.FindLogicalChildren<TabItem>();
            // Returns null when no tab with that name exists; callers check for null.
            return tabItems.FirstOrDefault(tabItem => MinoTia.UIHelper.GetName(tabItem) == name);
        }
        #endregion


        #region public override bool CanPageBeOpened()

        public override bool CanPageBeOpened()
        {
            // Major is an int, so the nullable double is never null; the check only rejects
            // versions below 16. Version.Parse throws on a string it cannot parse.
            double? majorVersion = Version.Parse(DocIOVersionProvider.GetDocIONetAssemblyVersion()).Major;
            if(majorVersion == null || majorVersion < 16)
            {
                MessageBoxExtensions.Show("Um diese Komponente nutzen zu können ist ein Upgrade erforderlich.\n\nBitte wägen Sie mit Ihrem Northwind-Betreuer ab, ob dies ggf. für noch weitere Komponenten sinnvoll sein kann.",
                                            "Information", MessageBoxButton.OK, SynMessageBoxIcons.Warning);
                return false;
            }

            return base.CanPageBeOpened();
        }
        #endregion

        public bool NoLowRiscPflichtEinzelfragen
        {
            get
            {
                // Stays true when the single-case page is absent, has no data manager, or has no
                // matching answer.
                var value = true;

                if(EinzelfallPruefungPage != null)
                {
                    // A page marked as not applying yields false here, not the true of a page that
                    // is absent, so callers must treat "absent" and "not applicable" differently.
                    if(EinzelfallPruefungPage.DoesPageNotApply)
                    {
                        return false;
                    }

                    var documentDataManager = EinzelfallPruefungPage.GetDataManager();

                    IEnumerable<WpDocumentValue> lowRiscValues
                        = documentDataManager?.documentValues.Where(docValue => docValue.Assertion?.SourceDataRef == "inputPolo"
                            && docValue.Value?.Data == "1e6c10f8-5522-417f-9d05-a1be88f27cf0");

                    if(lowRiscValues != null)
                    {
                        foreach(var entry in lowRiscValues)
                        {
                            if(entry?.Assertion?.Data is "inputField"
                                || entry?.Assertion?.Data is "verifiedInputField")
                            {
                                value = false;
                            }
                        }
                    }
                }

                return value;
            }
        }

        public bool NoLowRiscFreiwilligeEinzelfragen
        {
            get
            {
                // Three checks run in order and each may overwrite the result, so the last
                // applicable one decides: the justification group box check below can turn a false
                // from the earlier checks back into true.
                var value = true;

                // Without the inherent risk page the other checks are skipped entirely, even if
                // the single-case page exists.
                if(InhaerentesRisikoPage == null)
                {
                    return true;
                }

                var risiko = InhaerentesRisikoPage.GetDataManager().documentValues.FirstOrDefault(docValue => docValue.Assertion.SourceDataRef == "riskRange");

                if(risiko != null && risiko.Assertion != null)
                {
                    // Compared case-insensitively here, while the required-questions property
                    // compares the same reference with exact case.
                    if(risiko.Assertion.Data.Equals("1e6c10f8-5522-417f-9d05-a1be88f27cf0", StringComparison.OrdinalIgnoreCase))
                    {
                        value = false;
                    }
                }

                if(EinzelfallPruefungPage != null)
                {
                    if(!EinzelfallPruefungPage.DoesPageNotApply)
                    {
                        var risikojustierungRadioCheckboxen = EinzelfallPruefungPage.FindLogicalChildren<SynRadioCheckBox>().Where(checkBox => MinoTia.UIHelper.GetName(checkBox) is "cbRisikoJustierung");

                        var risikojustierungList = EinzelfallPruefungPage.GetDataManager().documentValues.Where(docValue => docValue.Assertion.SourceDataRef == "risikojustierung").ToList();

                        // Both the stored adjustment values and the matching checkboxes must
                        // number more than one; a single value or a single checkbox leaves the
                        // result unchanged.
                        if(1 < risikojustierungList.Count() && risikojustierungRadioCheckboxen != null)
                        {
                            if(1 < risikojustierungRadioCheckboxen.Count())
                            {
                                foreach(var radioCheckbox in risikojustierungRadioCheckboxen)
                                {
                                    var tag = radioCheckbox.Tag as string;

                                    if(!string.IsNullOrEmpty(tag))
                                    {
                                        // Tags may carry braces around the reference; they are
                                        // stripped so the value matches the stored data ref, which
                                        // is compared without braces.
                                        tag = tag.Replace("{", "").Replace("}", "");

                                        if(risikojustierungList.Any(riskValue => riskValue.Value.DataRef == tag))
                                        {
                                            value = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if(EinzelfallPruefungPage != null)
                {
                    if (EinzelfallPruefungPage.DoesPageNotApply == false)
                    {
                        var riskAdjustmentList = EinzelfallPruefungPage.GetDataManager().documentValues.Where(docValue => docValue.Assertion.SourceDataRef == "inputRiskAdjustment").ToList();

                        // More than one risk adjustment entry sets false, but only while a group
                        // box named GroupBoxJustification exists on the page; without it the
                        // result is forced back to true.
                        if(riskAdjustmentList.Count() > 1)
                        {
                            value = false;

                            bool groupBoxesCount = EinzelfallPruefungPage.FindLogicalChildren<SynGroupBox>().FirstOrDefault(groupBox => MinoTia.UIHelper.GetName(groupBox) == "GroupBoxJustification") != null;

                            if(groupBoxesCount == false)
                            {
                                value = true;
                            }
                        }
                    }
                }

                return value;
            }
        }

        public int RiscValue
        {
            get
            {
                // Stays 0 when the inherent risk page is absent, the value is missing, or the text
                // is not an integer, so 0 means both "unknown" and a real zero.
                int result = 0;

                if(InhaerentesRisikoPage != null)
                {
                    var documentDataManager = InhaerentesRisikoPage.GetDataManager();

                    WpDocumentValue documentValue = documentDataManager?.documentValues.FirstOrDefault(docValue => docValue.Assertion.SourceDataRef == "riskRange");

                    if(documentValue != null && documentValue.Assertion?.Data != null)
                    {
                        // TryParse already writes 0 on failure; the else branch restates that.
                        if(int.TryParse(documentValue.Assertion.Data, out result))
                        {
                            // Do nothing
                        }
                        else
                        {
                            result = 0;
                        }
                    }
                    else
                    {
                        result = 0;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Needs both a risk value of at least 5 and the focus flag on the inherent risk page; a
        /// page of another type counts as not focused.
        /// </summary>
        public bool IsSchwerpunktposition => RiscValue >= 5 && (InhaerentesRisikoPage as InhaerentesRisikoPage)?.IsFocusPosition == true;


        #region protected void OnSubPageResultChanged(object sender, RoutedEventArgs e)

        /// <summary>
        /// Synchronized locks the instance, so concurrent calls for different sub-pages run one
        /// after another.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void OnSubPageResultChanged(object sender, RoutedEventArgs e)
        {
            Logger.Debug(LoggingHelper.MethodCalled(MethodBase.GetCurrentMethod().Name, GetType().Name));

            var page = sender as WpBasicPage;

            if(page != null)
            {
                var aggregatedWarningTabItems = page.FindLogicalChildren<TabItem>().ToList();

                if(aggregatedWarningTabItems.Any())
                {
                    // All tabs of the sending page lose the aggregated warning mark first, so at
                    // most one tab carries it afterwards.
                    aggregatedWarningTabItems.ToList().ForEach(tabItem => MinoTia.UIHelper.SetIsAggregatedWarningTab(tabItem, false));

                    if(IsInitalized)
                    {
                        // First throws when no tab has an initialised page, so this relies on at
                        // least one initialised sub-page existing once this page is initialised.
                        var myTabItem = aggregatedWarningTabItems.First(tabItem => GetPageFromTabItem(tabItem)?.IsInitalized == true);
                        var mergedPage = GetPageFromTabItem(myTabItem);
                        MinoTia.UIHelper.SetIsAggregatedWarningTab(myTabItem, true);
                        mergedPage?.RafreshAggregatedWarning(true);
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

            var page = sender as InhaerentesRisikoPage;

            if(page != null)
            {
                // The tab update runs only when the result changes before this page is
                // initialised; once initialised nothing here is done.
                if(!IsInitalized)
                {
                    var workerThread = new System.Threading.ThreadStart(() =>
                                                                        {
                                                                            // This delegate is run through Dispatcher.Invoke, so
                                                                            // the wait loop runs on the UI thread and blocks it
                                                                            // until the flag flips.
                                                                            while(!IsInitalized)
                                                                            {
                                                                                System.Threading.Thread.Sleep(100);
                                                                            }

                                                                            if (page != null)
                                                                            {
                                                                                var focusTabItem = GetTabItemByName("TabItemSchwerpunkt");
                                                                                if (focusTabItem != null)
                                                                                {
                                                                                    // The focus tab is enabled for every risk range;
                                                                                    // only ranges 2 to 4 also reset the back-page
                                                                                    // reference of the dependent tabs.
                                                                                    MinoTia.UIHelper.SetIsDisabled(focusTabItem, false);
                                                                                    switch (page.RiskRange)
                                                                                    {
                                                                                        case 2:
                                                                                        case 3:
                                                                                        case 4:
                                                                                            {
                                                                                                var einzelfallPruefung = GetTabItemByName("TabItemEinzelPruefungsfall");
                                                                                                if (einzelfallPruefung != null)
                                                                                                {
                                                                                                    var editable = this.EditorVisualizationMode == EditorVisualizationMode.Editable;

                                                                                                    // "false && editable" is always false, so the
                                                                                                    // back-page reference is cleared whatever the edit
                                                                                                    // mode.
                                                                                                    MinoTia.UIHelper.SetIsBackPageReference(einzelfallPruefung, false && editable);

                                                                                                    // Called without a null check, unlike the control
                                                                                                    // and error risk pages below.
                                                                                                    EinzelfallPruefungPage.RefreshUsabilityOfControls();
                                                                                                    EinzelfallPruefungPage.ToggleWarningVisibility();

                                                                                                    if (Logger.IsWarnEnabled)
                                                                                                    {
                                                                                                        Logger.Warn(string.Format("RiskRange={0} // IsBackPageRef:{1}", page.RiskRange, MinoTia.UIHelper.GetIsBackPageReference(einzelfallPruefung)));
                                                                                                    }
                                                                                                }

                                                                                                var kontrollPage = GetTabItemByName("TabItemInholIntKontrollverfahren");
                                                                                                if (kontrollPage != null)
                                                                                                {
                                                                                                    var editable = this.EditorVisualizationMode == EditorVisualizationMode.Editable;

                                                                                                    MinoTia.UIHelper.SetIsBackPageReference(kontrollPage, false && editable);
                                                                                                    KontrollRisikoPage?.RefreshUsabilityOfControls();
                                                                                                    KontrollRisikoPage?.ToggleWarningVisibility();

                                                                                                    if (Logger.IsWarnEnabled)
                                                                                                    {
                                                                                                        Logger.Warn(string.Format("RiskRange={0} // IsBackPageRef:{1}", page.RiskRange, MinoTia.UIHelper.GetIsBackPageReference(kontrollPage)));
                                                                                                    }
                                                                                                }

                                                                                                var fehlerRisikoPage = GetTabItemByName("TabItemFehlerrisiko");
                                                                                                if (fehlerRisikoPage != null)
                                                                                                {
                                                                                                    var editable = this.EditorVisualizationMode == EditorVisualizationMode.Editable;

                                                                                                    MinoTia.UIHelper.SetIsBackPageReference(fehlerRisikoPage, false && editable);
                                                                                                    FehlerrisikoRisikoPage?.RefreshUsabilityOfControls();
                                                                                                    FehlerrisikoRisikoPage?.ToggleWarningVisibility();

                                                                                                    if (Logger.IsWarnEnabled)
                                                                                                    {
                                                                                                        Logger.Warn(string.Format("RiskRange={0} // IsBackPageRef:{1}", page.RiskRange, MinoTia.UIHelper.GetIsBackPageReference(fehlerRisikoPage)));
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

                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, workerThread);
                }
            }
            
            if(Logger.IsDebugEnabled)
            {
                Logger.Debug(LoggingHelper.MethodFinished("OnInhaerentesRisikoResultChanged()", GetType().Name));
            }
        }
        #endregion


        #region public void RefreshSubPage(WpBasicPage subPage)

        public void RefreshSubPage(WpBasicPage subPage)
        {
            // The async lambda runs as an Action, so exceptions after the first await reach the
            // catch here rather than the dispatcher; the caller is not told when the refresh ends.
            Action refreshAction = async () =>
            {
                var mySubPage = subPage;

                try
                {
                    // The data manager is uploaded before page changes are triggered, so the page
                    // recalculates from the reloaded values.
                    await UploadDataManager(mySubPage, true);

                    mySubPage.TriggerPageChanges();
                }
                catch(Exception ex)
                {
                    Logger.Error($"RefreshSubPage(WpBasicPage subPage)->Exception: {ex.Message}{ex.StackTrace}");
                }
            };

            // Background priority lets pending input and rendering run before the refresh.
            var myOperation = Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, refreshAction);
        }
        #endregion


        #region public WpBasicPage InhaerentesRisikoPage

        public WpBasicPage InhaerentesRisikoPage => FindPageByContextId("InhaerentesRisiko");
        #endregion


        #region public WpBasicPage InhaerentesRisikoZielePage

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
            return FindPageByContextId(WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
        }
        #endregion


        #region protected WpBasicPage FindPageByContextId(string contextId)

        protected WpBasicPage FindPageByContextId(string contextId)
        {
            // Matches the page's document template against the context id exactly; returns the
            // first match or null when none exists.
            return Pages.FirstOrDefault(page => MinoTia.UIHelper.GetDocumentTemplate(page) == contextId);
        }
        #endregion
    }
    #endregion
}
