/*
 * Hosts the chapters of a model audit report as tab items of one tab control, one sub-page per
 * tab, and keeps their order, numbering, table of contents and printing in step. InitPage restores
 * the tab order stored in settings, then creates and loads each chapter, fills the contents page,
 * shows the cover sheet parts and numbers the chapters; the _isInitialized flag keeps chapter
 * result events from rebuilding the contents page before all of that is done. Users reorder tabs
 * by drag and drop through the tab item handlers, which share the adorner fields, _startPoint and
 * a one-second timer, and each drop renumbers the chapters; SavePage later stores every tab's
 * position as a setting named after the tab. Preview, direct printing and PDF export all go
 * through GeneratePdfInternal, which sends numbered chapters through the printer's
 * table-of-contents pass and writes one PDF file. Attachment actions are filtered so the standard
 * report attachments cannot be removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using EO.Pdf;
using Holders;
using log4net;
using MinoTia;
using GarlaLio.Accounting.Reports.Musterbericht.UserDefinedPage;
using GarlaLio.Controls;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.Windows;
using GarlaLio.WpSettings;
using Settings = GarlaLio.Accounting.Reports.Musterbericht.MusterberichtSettings;
using Timer = System.Windows.Forms.Timer;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaction logic for MusterberichtMainPage.xaml
    /// </summary>
    public partial class MusterberichtMainPage : WpBasicPage
    {
        /// <summary>
        /// Logs the start and the end of each chapter's creation in SetContentForTabView, with the
        /// tab item's name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const double MaxTabsCount = 17d;

        /// <summary>
        /// False while InitPage builds and loads the chapters; OnPageResultChanged ignores every
        /// event until InitPage sets it to true at its end.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Created by a queued dispatcher call in InitPage, so it exists only after that call has
        /// run; the progress update at the end of InitPage therefore checks it for null.
        /// </summary>
        private ProgressInfoWindow _progressWindow;

        // Set at construction: the document opens with InitPage before LoadPage (MainWindow.3
        // LoadDocument), and InitPage already reads the tab order from it.
        internal WpSettingsManager settingsManager = Settings.Instance.WpSettingsManager;

        /// <summary>
        /// First item of the menu found inside the tab control; its generated item containers get
        /// the click filter OnMenuTabItemsItemPreviewMouseLeftButtonDown. It stays null when
        /// InitPage finds no such menu, which ClosePage checks for.
        /// </summary>
        private MenuItem _menuTabItems;
        private bool _menuTabItemsItemsGenerated;

        /// <summary>
        /// Endings of the standard report attachment file names.
        /// AttachmentBelongsToPruefungsbericht matches an attachment whose file name ends with any
        /// of them, and such attachments cannot be removed through the attachment box.
        /// </summary>
        public static readonly string[] PruefungsBerichtAttachments = new[]
        { Properties.Resources.PruefungsbericheVorschau,
        Properties.Resources.PruefungsberichteDruckvorlage,
        Properties.Resources.Pruefungsbericht2HGBAnsichtsFassung,
        Properties.Resources.Pruefungsbericht3HGBAnsichtsFassung };

        /// <summary>
        /// Drag marks shared by the drag handlers: this one shows a picture of a tab and follows
        /// the pointer, _dragAdornerNext is the insertion bar. Both are built on the first
        /// drag-over and released by RemoveDragAdorners; while _dragAdorner is non-null,
        /// TabItem_PreviewMouseMove starts no new drag.
        /// </summary>
        private ElementOffsetAdorner _dragAdorner;
        /// <summary>
        /// Last positive drag-over position relative to this page, starting at 0,0. The mouse
        /// handlers also compare the pointer against it and do nothing while the pointer is within
        /// the system minimum drag distance of it.
        /// </summary>
        private Point _startPoint;
        private ElementOffsetAdorner _dragAdornerNext;
        /// <summary>
        /// One-shot delay for hiding the drag marks: DragLeave starts it, DragEnter and Drop stop
        /// it, and Timer_Tick disables it and hides both marks.
        /// </summary>
        private readonly Timer timer;

        /// <summary>
        /// InitializeComponent must run first, since the tab control and its tab items come from
        /// the XAML; RegisterTabControl then wires the drag handlers onto the tab items present at
        /// that moment. The reordering in InitPage removes and re-adds these same TabItem objects,
        /// so their handlers stay attached.
        /// </summary>
        public MusterberichtMainPage()
        {
            InitializeComponent();
            SubPagesContainer = tabControl;
            RegisterTabControl(tabControl);
            ScrollViewer.SetVerticalScrollBarVisibility(this, ScrollBarVisibility.Disabled);
            // Created disabled with a 1000 ms interval; only TabItem_DragLeave starts it, so a
            // drag that stays off the tabs for a full second loses its visible marks.
            timer = new Timer { Enabled = false, Interval = 1000 };
            timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// LoadPage runs after InitPage, so the manager refetched here no longer affects the tab
        /// order that InitPage restored from the field's initial value.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            LoadSettingsManager();
        }

        private MenuItem MenuTabItems
        {
            get => _menuTabItems;

            set => _menuTabItems = value;
        }

        /// <summary>
        /// Called by the XAML resources to initialize an UI element.
        /// Subclasses needing to implement the interface can override this method to perform
        /// element initializations.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();

            // The first Menu below the tab control is taken, and the handlers treat the containers
            // of its first item as standing for tab items. If no menu is found, MenuTabItems stays
            // null and no menu click filter is attached.
            Menu menu = UIHelper.FindChildren<Menu>(tabControl).FirstOrDefault();
            MenuTabItems = (menu == null ? null : menu.Items[0]) as MenuItem;
            if (MenuTabItems != null)
            {
                // The containers do not exist yet; the handler attaches the per-item click filter
                // once the generator reports ContainersGenerated.
                MenuTabItems.ItemContainerGenerator.StatusChanged +=
                    OnMenuTabItemsItemContainerGeneratorStatusChanged;
            }

            // This setting only supplies the domain type and id; the positions themselves are
            // settings of that domain named after the tab items.
            WpSetting parentSetting = settingsManager.GetJapSetting(TAB_PAGE_HEADER_NUMBER_KEY, null);
            // Keeps stored positions greater than zero and sorts them ascending, with Order taken
            // from each setting by PageSetting. SavePage stores the first tab as 0, so it never
            // appears here. Example: stored values 0 for the cover, 2 for tab X and 1 for tab Y
            // give the list Y(1), X(2).
            List<PageSetting> tabHeaderNumbers = settingsManager.Settings
                .Where(k => IsTabHeaderNumberSetting(k, parentSetting))
                .Select(k => new PageSetting(k))
                .Where(k => k.Order > 0)
                .OrderBy(k => k.Order)
                .ToList();
            // Counts tab items in their current order; its value becomes the Order of a tab that
            // has no stored position.
            int num = 0;
            // With no stored position above zero, the tabs keep their XAML order.
            if (tabHeaderNumbers.Count > 0)
            {
                // tab items without a stored position are appended in their current order
                if (tabControl.Items.Count != tabHeaderNumbers.Count)
                {
                    // Example: with positions stored for all tabs but the first, the counts differ
                    // by one and the first tab is appended with Order 0; a tab new to the XAML at
                    // index 5 is appended with Order 5.
                    foreach (object item in tabControl.Items)
                    {
                        TabItem tabItem = item as TabItem;
                        if (tabItem != null)
                        {
                            if (!tabHeaderNumbers.Any(k => string.Equals(k.TabName, tabItem.Name, StringComparison.Ordinal)))
                            {
                                tabHeaderNumbers.Add(new PageSetting { Order = num, TabName = tabItem.Name });
                            }
                            // Incremented for every TabItem, stored or not, so an appended Order
                            // equals the tab's index among the tab items.
                            num++;
                        }
                    }
                    // OrderBy is a stable sort, so on equal Order a stored entry stays ahead of an
                    // appended one.
                    tabHeaderNumbers = tabHeaderNumbers.OrderBy(k => k.Order).ToList();
                }

                // the first tab item keeps its position
                var sortedPages = new List<TabItem>();
                // Removes every item from the end down to index 1 and keeps them; their order in
                // sortedPages does not matter because they are found again by name.
                for (num = tabControl.Items.Count - 1; num > 0; num--)
                {
                    sortedPages.Add((TabItem)tabControl.Items[num]);
                    tabControl.Items.RemoveAt(num);
                }

                // move to correct position
                foreach (PageSetting pageSetting in tabHeaderNumbers.Where(k => k.Order > 0))
                {
                    TabItem tabItem = sortedPages.FirstOrDefault(k => string.Equals(k.Name, pageSetting.TabName, StringComparison.Ordinal));
                    if (tabItem != null)
                    {
                        tabControl.Items.Add(tabItem);
                    }
                }
            }

            // Cleared while the chapters below are created, so their ResultChanged events raised
            // during InitPage and LoadPage do not rebuild the contents page.
            _isInitialized = false;

            // When set, the progress window is queued at Render priority so it can show while the
            // chapters below are built.
            if (ConsiderUserDoubleClicked)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var progressWindow = new ProgressInfoWindow();
                        progressWindow.IsProgressbar = false;
                        progressWindow.Minimum = 0;
                        progressWindow.Maximum = 100;
                        _progressWindow = progressWindow;
                        _progressWindow.AddMessage(Properties.Resources.ModuleConst);
                        _progressWindow.Show();
                    }),
                    DispatcherPriority.Render);
            }

            // Each chapter page is created, placed into its tab, initialised and loaded here,
            // independent of the tab order restored above. The contents page comes last because
            // InitialiereInhaltsverzeichnis reads the pages of all other tabs.
            SetContentForTabView(coverTab, typeof(DeckblattPage), OnPageResultChanged);
            SetContentForTabView(reportTab04, typeof(AnlagenverzeichnisPage), OnPageResultChanged);
            SetContentForTabView(reportTab05, typeof(AbkuerzungsVerzeichnisPage), OnPageResultChanged);
            SetContentForTabView(reportTab06, typeof(PruefungsauftragPage), OnPageResultChanged);
            SetContentForTabView(reportTab07, typeof(GrundsaetzlicheFeststellungenPage), OnPageResultChanged);
            SetContentForTabView(reportTab08, typeof(RechtlicheWirtschaftlicheVerhaeltnissePage), OnPageResultChanged);
            SetContentForTabView(reportTab09, typeof(DurchfuehrungPruefungPage), OnPageResultChanged);
            SetContentForTabView(reportTab10, typeof(OrdnungsmaessigkeitRechnungslegungPage), OnPageResultChanged);
            SetContentForTabView(reportTab11, typeof(WesentlichesJahresabschlussPage), OnPageResultChanged);
            SetContentForTabView(reportTab12, typeof(GarlaLio.Documents.Musterbericht.AnalyseVermoegensErtragsFinanzlagePage), OnPageResultChanged);
            SetContentForTabView(reportTab13, typeof(FeststellungenErweiterungenPage), OnPageResultChanged);
            SetContentForTabView(reportTab14, typeof(WiedergabeBestaetigungsvermerkPage), OnPageResultChanged);
            SetContentForTabView(reportTab15, typeof(SchlussbemerkungPage), OnPageResultChanged);
            SetContentForTabView(reportTab16, typeof(UserdefinedPage), OnPageResultChanged);
            SetContentForTabView(reportTab17, typeof(UserdefinedPage2), OnPageResultChanged);
            SetContentForTabView(reportTab18, typeof(UserdefinedPage3), OnPageResultChanged);
            SetContentForTabView(tableOfContentsTab, typeof(InhaltsverzeichnisPage), OnPageResultChanged);

            // Fills the contents page in the current tab order; on the way, SetTitleNumber runs on
            // each numbered chapter.
            InitialiereInhaltsverzeichnis(GetPageOfTabItem(tableOfContentsTab) as InhaltsverzeichnisPage);

            // Shows the cover sheet parts; GeneratePdfInternal collapses the description editor
            // before printing, and within this page only this call makes it visible again.
            InitialiereAnlagenverzeichnis();

            // Gives the numbered chapters consecutive KapitelNummer values in the current tab
            // order.
            SetTitleNumbers();

            if (_progressWindow != null)
            {
                _progressWindow.IsProgressbar = true;
                _progressWindow.ProgressValue = 4;
            }
            _isInitialized = true;
        }


        /// <summary>
        /// Builds one chapter: creates the sub-page for pageType through CreateSubPage with
        /// additionalInfo (every call here passes null), puts it into the tab, subscribes the
        /// result handler, makes this page its parent, then runs the sub-page's InitPage and
        /// LoadPage.
        /// </summary>
        private void SetContentForTabView(TabItem tabItem, System.Type pageType, RoutedEventHandler onPageResultChangedAction, string additionalInfo = null)
        {
            Logger.Info(string.Format(Properties.Resources.StartingToInitializeModule, tabItem.Name));

            WpBasicPage subPage = CreateSubPage(pageType, additionalInfo, null);
            SetTabItemContent(tabItem, subPage);
            if (onPageResultChangedAction != null)
            {
                // The handler is wrapped in a new RoutedEventHandler over its Invoke method; a
                // null handler leaves the sub-page without a subscription.
                subPage.ResultChanged += new RoutedEventHandler(onPageResultChangedAction.Invoke);
            }

            // ParentPage is set before InitPage and LoadPage run, so it is already in place during
            // both.
            subPage.ParentPage = this;
            // The chapter is initialised and loaded as a page opened as a document is (MainWindow.LoadDocument).
            subPage.InitPage();
            subPage.LoadPage();

            // Raises delayed change notifications for IsMainPageFinished and IsMainPageApproved
            // after each chapter, so bindings re-read them as chapters are added.
            this.DelayedNotifyPropertyChanged(() => IsMainPageFinished);
            this.DelayedNotifyPropertyChanged(() => IsMainPageApproved);
            // The tab becomes usable once its chapter is loaded; later, OnPageResultChanged
            // mirrors the chapter's IsEnabled onto it.
            tabItem.IsEnabled = true;
            tabItem.UpdateLayout();
            Logger.Info(string.Format(Properties.Resources.ModuleDeckblattWasInitialized, tabItem.Name));
        }

        private bool MenuTabItemsItemsGenerated
        {
            get => _menuTabItemsItemsGenerated;

            set => _menuTabItemsItemsGenerated = value;
        }

        /// <summary>
        /// Runs on every status change of the menu's generator and acts only after the page is
        /// initialised and the containers exist; it then hooks the click filter onto each menu item
        /// container, skipping items that have none.
        /// </summary>
        private void OnMenuTabItemsItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {
            if (!IsPageInitialized)
            {
                return;
            }

            var generator = sender as ItemContainerGenerator;
            if (generator?.Status != GeneratorStatus.ContainersGenerated)
            {
                return;
            }

            MenuTabItemsItemsGenerated = true;

            for (int pos = 0; pos < generator.Items.Count; pos++)
            {
                var item = generator.ContainerFromIndex(pos) as MenuItem;
                if (item != null)
                {
                    item.PreviewMouseLeftButtonDown += OnMenuTabItemsItemPreviewMouseLeftButtonDown;
                }
            }
        }

        /// <summary>
        /// Click filter for the tab menu: maps the clicked menu item back to its TabItem and marks
        /// the click handled only when GetScrollableTabPanelItemWpBasicPage returns a page. That
        /// method returns null in this class, so the menu's own click handling goes ahead.
        /// </summary>
        private void OnMenuTabItemsItemPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is MenuItem item))
            {
                return;
            }

            // ItemFromContainer returns the data item behind the container; anything that is not a
            // TabItem leaves the event untouched.
            TabItem tabItem = MenuTabItems.ItemContainerGenerator.ItemFromContainer(item) as TabItem;
            if (tabItem == null)
            {
                return;
            }

            e.Handled = GetScrollableTabPanelItemWpBasicPage(tabItem) != null;
        }


        /// <summary>
        /// Refetches the shared settings manager; SavePage writes through whichever manager this
        /// leaves in the field.
        /// </summary>
        private void LoadSettingsManager()
        {
            settingsManager = Settings.Instance.WpSettingsManager;
        }

        /// <summary>
        /// Called when the view model that is associated with the view is supposed to be closed.
        /// </summary>
        /// <remarks>
        /// Sub classes should free any resource when this method is called.
        /// </remarks>
        public override void ClosePage()
        {
            // Undoes RegisterTabControl handler by handler and removes the menu click filters
            // hooked in the generator handler; a tab whose menu container does not exist is
            // skipped.
            foreach (var tabItem in tabControl.Items)
            {
                if (tabItem is TabItem item)
                {
                    item.PreviewMouseDown -= TabItem_PreviewMouseDown;
                    item.PreviewMouseUp -= TabItem_PreviewMouseUp;
                    item.PreviewMouseMove -= TabItem_PreviewMouseMove;
                    item.Drop -= TabItem_Drop;
                    item.PreviewDragOver -= TabItem_PreviewDragOver;
                    item.DragEnter -= TabItem_DragEnter;
                    item.DragLeave -= TabItem_DragLeave;
                    MenuItem menuItem = MenuTabItems?.ItemContainerGenerator.ContainerFromItem(item) as MenuItem;
                    if (menuItem != null)
                    {
                        menuItem.PreviewMouseLeftButtonDown -= OnMenuTabItemsItemPreviewMouseLeftButtonDown;
                    }
                }
            }

            if (timer != null)
            {
                timer.Tick -= Timer_Tick;
            }

            if (MenuTabItems != null)
            {
                MenuTabItems.ItemContainerGenerator.StatusChanged -=
                    OnMenuTabItemsItemContainerGeneratorStatusChanged;
            }

            // base.ClosePage runs last, after this page's own handlers are removed.
            base.ClosePage();
        }

        /// <summary>
        /// Called when the changes of the view model need to be saved.
        /// </summary>
        /// <remarks>
        /// Subclasses should save research data as needed in this method.
        /// </remarks>
        public override void SavePage()
        {
            // GetActivePage returns the selected chapter, so the attachment list and the audit
            // opinion page are saved here only when they are on the selected tab.
            AnlagenverzeichnisPage anlPage = GetActivePage() as AnlagenverzeichnisPage;
            anlPage?.SavePage();

            if (Settings.Instance.Options.UseBestaetigungsvermerk)
            {
                WiedergabeBestaetigungsvermerkPage wiedergabePage = GetActivePage() as WiedergabeBestaetigungsvermerkPage;
                wiedergabePage?.SavePage();
            }

            // Stores every chapter's values and each tab's position in one SaveAll.
            if (settingsManager != null)
            {
                // Positions are counted from 0 in the tab control's current order; the first tab
                // thus gets 0, which InitPage skips, so that tab keeps index 0. Example: cover,
                // contents and chapter A store 0, 1 and 2.
                int num = 0;
                WpSetting tabHeaderNumbers = settingsManager.GetJapSetting(TAB_PAGE_HEADER_NUMBER_KEY, null);
                // A parent setting that is not yet in the database is written at once through its
                // own connection, before the position settings in its domain are saved.
                if (tabHeaderNumbers.EntityState == EntityState.New)
                {
                    using (WpSoftDatabase db = new WpSoftDatabase(Settings.Instance.CurrentGarlaLioDbSettings))
                    {
                        db.Save(tabHeaderNumbers);
                    }
                }

                foreach (TabItem tabItem in tabControl.Items)
                {
                    WpBasicPage subPage = GetPageOfTabItem(tabItem);
                    // ReadNewValues takes the chapter's current values into the manager before
                    // SaveAll.
                    settingsManager.ReadNewValues(subPage);
                    // The one-argument GetJapSetting gives the setting named after the tab item;
                    // its value becomes the tab's position as text.
                    WpSetting oldNumberSetting = settingsManager.GetJapSetting(tabItem.Name);
                    oldNumberSetting.Value = (num++).ToString();
                }

                settingsManager.SaveAll();
            }

            // GetActivePage() is the selected sub-page. The message box appears only when
            // MusterberichtPageSavedCorrectly finds a visible group box that still holds the
            // placeholder element.
            MusterberichtSubBasicPage selectedPage = GetActivePage() as MusterberichtSubBasicPage;
            if (selectedPage != null)
            {
                if (MusterberichtPageSavedCorrectly(selectedPage))
                {
                    SynMessageBoxResult result = SynMessageBox.Show(
                        UserMessages.MusterBerichtCanBePrinted,
                        UserMessages.AccountingReportCanNowBePrinted,
                        GarlaLio.MainWindow.Instance,
                        SynMessageBoxIcons.Information);
                }
                // PrintingDone has an empty body in MusterberichtSettings, so a dirty chapter
                // changes nothing here.
                if (selectedPage.IsPageDirty)
                {
                    Settings.Instance.PrintingDone(selectedPage.WpDocument);
                }
            }

            base.SavePage();
        }

        /// <summary>
        /// Returns true at the first visible group box, printed according to IsQuestionPrinted,
        /// that still holds an InlineUIContainer named like UserMessages.ReplaceWithRtfText, and
        /// false when no box qualifies. A box is skipped when any ancestor is Collapsed; Hidden
        /// does not count.
        /// </summary>
        private bool MusterberichtPageSavedCorrectly(MusterberichtSubBasicPage mpage)
        {
            foreach (SynGroupBox item in UIHelper.FindLogicalChildren<SynGroupBox>(mpage).Where(k => k.Visibility == Visibility.Visible &&
                                                                                                    mpage.IsQuestionPrinted(k)))
            {
                bool isInControl = false;
                // The walk starts at the logical parent and then follows visual parents; it ends
                // when a parent is not a UIElement, such as at the top of the tree.
                UIElement element = item.Parent as UIElement;
                while (element != null)
                {
                    if (element.Visibility == Visibility.Collapsed)
                    {
                        // don't check, if a control is invisible
                        isInControl = true;
                        break;
                    }

                    element = VisualTreeHelper.GetParent(element) as UIElement;
                }

                if (isInControl == false)
                {
                    // The placeholder is recognised by its Name only, compared with ordinal
                    // string.Equals.
                    if (UIHelper.FindLogicalChildren<InlineUIContainer>(item).Any(k => string.Equals(UserMessages.ReplaceWithRtfText, k.Name)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// After init, a chapter's result change enables or disables its tab to match the chapter
        /// and rebuilds the whole contents page.
        /// </summary>
        private void OnPageResultChanged(object sender, RoutedEventArgs e)
        {
            if (!_isInitialized)
            {
                return;
            }
            MusterberichtSubBasicPage subPage = sender as MusterberichtSubBasicPage;
            if (subPage == null)
            {
                return;
            }

            // The chapter's index in Pages is used as the tab index; events from pages not in
            // Pages, or whose index holds no TabItem, are ignored.
            int index = Pages.IndexOf(subPage);
            if (index == -1)
            {
                return;
            }

            TabItem selectedTab = tabControl.Items[index] as TabItem;
            if (selectedTab == null)
            {
                return;
            }

            selectedTab.IsEnabled = subPage.IsEnabled;
            InitialiereInhaltsverzeichnis(GetPageOfTabItem(tableOfContentsTab) as InhaltsverzeichnisPage);
        }

        /// <summary>
        /// Makes the four cover sheet parts visible; if the cover tab holds no DeckblattPage,
        /// nothing happens.
        /// </summary>
        private void InitialiereAnlagenverzeichnis()
        {
            DeckblattPage deckBlatt = GetPageOfTabItem(coverTab) as DeckblattPage;
            if (deckBlatt != null)
            {
                deckBlatt.DescriptionEditor.Visibility = Visibility.Visible;
                deckBlatt.TitleGrid.Visibility = Visibility.Visible;
                deckBlatt.ContentBorder.Visibility = Visibility.Visible;
                deckBlatt.AttachmentGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Rebuilds the contents page from scratch: clears its entries, then walks the tabs in
        /// current order and, for each numbered chapter, calls SetTitleNumber and adds a row when
        /// CanBePrinted is true. Rows therefore follow tab order; a null page leaves everything
        /// unchanged.
        /// </summary>
        public void InitialiereInhaltsverzeichnis(InhaltsverzeichnisPage inhaltsSeite)
        {
            if (inhaltsSeite == null)
            {
                return;
            }
            inhaltsSeite.TocEntries.Children.Clear();

            for (int i = 0; i < tabControl.Items.Count; i++)
            {
                TabItem item = tabControl.Items[i] as TabItem;
                MusterberichtSubBasicPage subPage = GetPageOfTabItem(item) as MusterberichtSubBasicPage;
                if (subPage != null)
                {
                    if (subPage.HasPageNumber)
                    {
                        subPage.SetTitleNumber();
                        if (subPage.CanBePrinted())
                        {
                            inhaltsSeite.ErstelleTabelle(subPage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers only chapters with HasPageNumber, consecutively from 1 in tab order; other tabs
        /// keep their KapitelNummer. Example: if the third, fourth and sixth tabs are numbered
        /// chapters, they get 1, 2 and 3.
        /// </summary>
        public void SetTitleNumbers()
        {
            int num = 1;

            for (int i = 0; i < tabControl.Items.Count; i++)
            {
                TabItem item = tabControl.Items[i] as TabItem;
                var subPage = GetPageOfTabItem(item) as MusterberichtSubBasicPage;
                if (subPage != null)
                {
                    if (subPage.HasPageNumber)
                    {
                        if (subPage.HasPageNumber == false)
                        {
                            subPage.KapitelNummer = null;
                        }
                        else
                        {
                            subPage.KapitelNummer = num;
                            num++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands the element infos from the printer's contents pass to the contents page; without
        /// that page the infos are dropped.
        /// </summary>
        private void calculateNumTables(List<WpPdfElementInfo> tablesOrImagesAsPdf)
        {
            InhaltsverzeichnisPage page = GetPageOfTabItem(tableOfContentsTab) as InhaltsverzeichnisPage;
            if (page == null)
            {
                return;
            }
            page.UpdateTableOfContent(tablesOrImagesAsPdf);
        }

        /// <summary>
        /// Builds one PDF of the report and returns its path. It renumbers the chapters, sets the
        /// printer's orientation, collects the printable chapters in tab order and splits them into
        /// numbered ones, which go through the printer's contents pass, and the rest, which
        /// PagesToPdf writes together with the documents that pass used.
        /// </summary>
        private string GeneratePdfInternal(WpPrinter printer, bool generateInBackground, PageOrientation pageOrientation)
        {
            // Renumbering first makes chapter numbers follow the current tab order, including any
            // drag and drop since the last save.
            SetTitleNumbers();
            printer.Options.Orientation = pageOrientation;

            List<WpBasicPage> subPages = new List<WpBasicPage>();
            for (int i = 0; i < tabControl.Items.Count; i++)
            {
                var subPage = GetPageOfTabItem(tabControl.Items[i] as TabItem) as MusterberichtSubBasicPage;
                if (subPage != null)
                {
                    if (subPage.CanBePrinted())
                    {
                        subPages.Add(subPage);
                    }
                }
            }

            // printedPages is the numbered subset of subPages; the unnumbered rest is
            // subPages.Except(printedPages) further down.
            List<WpBasicPage> printedPages = subPages.OfType<MusterberichtSubBasicPage>()
                .Where(k => k.HasPageNumber)
                .OfType<WpBasicPage>()
                .ToList();

            ShowProgressHelper progressHelper = new ShowProgressHelper();
            // One step per printable chapter plus one.
            progressHelper.Steps = subPages.Count + 1;
            progressHelper.StartProgress();
            progressHelper.ShowMessage(GetType().Name);

            // The path comes from WpPrinter.GetPdfPath with the preview name and the orientation.
            string retVal = WpPrinter.GetPdfPath(Properties.Resources.Vorschau, pageOrientation);
            List<PdfDocument> usedDocumentsAndImages = null;
            List<WpPdfElementInfo> tablesOrImagesAsPdf = null;

            // In the background variant an old file is deleted first, and the worker only sleeps
            // 100 ms on a pool thread; the contents pass and PagesToPdf run in RunWorkerCompleted
            // once the sleep is over, so the path can be returned before the file is written. This
            // variant passes no document attachments and false as the last PagesToPdf argument.
            if (generateInBackground)
            {
                if (File.Exists(retVal))
                {
                    File.Delete(retVal);
                }

                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, e) => Thread.Sleep(100);
                worker.RunWorkerCompleted += (sender, e) =>
                {
                    tablesOrImagesAsPdf = printer.GenerateTableOfContent(printedPages, out usedDocumentsAndImages, progressHelper);
                    calculateNumTables(tablesOrImagesAsPdf);
                    printer.PagesToPdf(retVal, subPages.Except(printedPages).ToList(), usedDocumentsAndImages, progressHelper, false);
                };
                worker.RunWorkerAsync();
            }
            else
            {
                // The foreground variant first rebuilds the contents page, collapses the cover
                // sheet's description editor and, with the option set, re-initialises the audit
                // opinion page, then runs the contents pass and PagesToPdf with the document's
                // attachments.
                InitialiereInhaltsverzeichnis(GetPageOfTabItem(tableOfContentsTab) as InhaltsverzeichnisPage);

                // Only pages of exactly these types match, because GetType is compared for
                // equality.
                WpBasicPage deckblattSource = subPages.FirstOrDefault(k => k.GetType() == typeof(DeckblattPage));
                if (deckblattSource != null)
                {
                    DeckblattPage deckBlatt = deckblattSource as DeckblattPage;
                    if (deckBlatt != null)
                    {
                        deckBlatt.DescriptionEditor.Visibility = Visibility.Collapsed;
                    }
                }

                WpBasicPage wiedergabeSource = subPages.FirstOrDefault(k => k.GetType() == typeof(WiedergabeBestaetigungsvermerkPage));
                if (wiedergabeSource != null)
                {
                    WiedergabeBestaetigungsvermerkPage wiedergabePage = wiedergabeSource as WiedergabeBestaetigungsvermerkPage;
                    if (wiedergabePage != null)
                    {
                        if (Settings.Instance.Options.UseBestaetigungsvermerk)
                        {
                            wiedergabePage.InitPage();
                        }
                    }
                }

                // The contents pass must come first: it yields the element infos for the contents
                // page and the list of documents that PagesToPdf then writes.
                tablesOrImagesAsPdf = printer.GenerateTableOfContent(printedPages, out usedDocumentsAndImages, progressHelper);
                calculateNumTables(tablesOrImagesAsPdf);
                printer.PagesToPdf(retVal, subPages.Except(printedPages).ToList(), usedDocumentsAndImages, WpDocument.Attachments.ToList(), progressHelper, true);
            }

            ShowProgressHelper.Close();
            return retVal;
        }

        /// <summary>
        /// Gives every tab's page a TitleNumberForPrint from 1 in tab order, numbered chapter or
        /// not; SetTitleNumbers, by contrast, counts only chapters with HasPageNumber.
        /// </summary>
        public override void PrePrint()
        {
            int xcount = 1;
            foreach (object tabItem in tabControl.Items)
            {
                var item = tabItem as TabItem;
                var subPage = GetPageOfTabItem(item);
                subPage.TitleNumberForPrint = xcount;
                xcount++;
            }
        }


        /// <summary>
        /// Previews only when the selected tab holds a printable chapter. It writes a portrait PDF
        /// in the foreground and starts a landscape one in the background, restores the page setup
        /// orientation, and opens the viewer at the chapter's page.
        /// </summary>
        public override void PrintPreview()
        {
            try
            {
                MusterberichtSubBasicPage mainPage = GetActivePage() as MusterberichtSubBasicPage;
                if (mainPage != null)
                {
                    if (!mainPage.CanBePrinted())
                    {
                        SynMessageBox.Show("Beim Zusammenfassen von PDF aus anderen Seiten ist ein Fehler aufgetreten. Möchten Sie ein unvollständiges Dokument zur Ansicht erhalten?", "Druckvoransicht", GarlaLio.MainWindow.Instance, SynMessageBoxIcons.Warning);
                        return;
                    }

                    Mouse.OverrideCursor = Cursors.Wait;
                    // The printer is read once and used for both runs, because PdfPrinter asks
                    // GetSelectedPrinter anew on every read.
                    WpPrinter printer = Settings.Instance.PdfPrinter;

                    PageOrientation pageOrientation = PageSetup.Orientation;
                    string filename = GeneratePdfInternal(printer, false, PageOrientation.Portrait);
                    string previewFilename = GeneratePdfInternal(printer, true, PageOrientation.Landscape);
                    PageSetup.Orientation = pageOrientation;

                    int? startPage = null;
                    // The part of the chapter title after its last backslash is the destination
                    // key. Example: title A\B gives key B, and destination page 3 gives startPage
                    // 4.
                    int pos = mainPage.Title.LastIndexOf('\\');
                    if (pos > -1)
                    {
                        string destination = mainPage.Title.Substring(pos + 1, mainPage.Title.Length - pos - 1);
                        int pageNumber = 0;
                        if (printer.Destinations.TryGetValue(destination, out pageNumber))
                        {
                            startPage = pageNumber + 1;
                        }
                        // The viewer opens only when the title holds a backslash and the portrait
                        // file exists; an unknown key leaves startPage null.
                        if (File.Exists(filename))
                        {
                            WpPrinter.OpenPdfViewer(filename, previewFilename, PageSetup.Orientation, startPage);
                        }
                    }
                }
            }
            finally
            {
                // The wait cursor is cleared even when generation throws.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Prints through the given printer, or the selected one when null, using the printer's
        /// orientation unless it is Undefined, else the page setup's.
        /// </summary>
        public override void PrintDirectly(WpPrinter printer)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (printer == null)
                {
                    printer = Settings.Instance.PdfPrinter;
                }
                var pageOrientation = PageSetup.Orientation;
                if (printer.Options.Orientation != PageOrientation.Undefined)
                {
                    pageOrientation = printer.Options.Orientation;
                }

                string filename = GeneratePdfInternal(printer, false, pageOrientation);
                bool retVal = printer.PrintPdfFile(filename);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same printer and orientation choice as PrintDirectly, but returns the PDF path instead
        /// of printing; exceptions pass to the caller after the cursor is reset.
        /// </summary>
        public string GeneratePdf(WpPrinter printer)
        {
            string filename;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (printer == null)
                {
                    printer = Settings.Instance.PdfPrinter;
                }
                var pageOrientation = PageSetup.Orientation;
                if (printer.Options.Orientation != PageOrientation.Undefined)
                {
                    pageOrientation = printer.Options.Orientation;
                }

                filename = GeneratePdfInternal(printer, false, pageOrientation);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            return filename;
        }

        /// <summary>
        /// A developer overrides this method to indicate that his UI element has an optimized printing
        /// </summary>
        /// <returns>true, if this UI element has an optimized printing, false otherwise</returns>
        public override bool HasOptimizedPrinting()
        {
            return false;
        }

        /// <summary>
        /// A developer overrides this method to indicate that his UI element has a custom print view
        /// </summary>
        /// <returns>true, if this UI element has a custom print view, false otherwise</returns>
        public override bool HasCustomPrinting()
        {
            return false;
        }

        /// <summary>
        /// True when the file name ends with any of the standard attachment names; a null file name
        /// gives false. string.EndsWith(string) compares with the current culture.
        /// </summary>
        public static bool AttachmentBelongsToPruefungsbericht(Attachment attachment)
        {
            bool retVal = false;
            foreach (string item in PruefungsBerichtAttachments)
            {
                if (attachment.Filename != null)
                {
                    if (attachment.Filename.EndsWith(item))
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// For actions whose attachments include standard report attachments: a removal is refused
        /// as a whole with a warning and the base handler is skipped; on SaveAs or Print each
        /// standard attachment is compared with its stored copy found by Id, and when the bytes
        /// differ it takes the stored bytes and is marked Modified. Other actions pass to the base
        /// handler unchanged.
        /// </summary>
        protected override void AttachmentBox_AttachmentActionChanged(object sender, AttachmentActionEventArgs e)
        {
            bool bAddAttachment = true;
            SynAttachmentBox attachmentBox = sender as SynAttachmentBox;

            if (attachmentBox != null)
            {
                var deletedAttachments = new List<Attachment>();
                if (e.Attachments != null)
                {
                    foreach (Attachment item in e.Attachments.OfType<Attachment>())
                    {
                        if (AttachmentBelongsToPruefungsbericht(item))
                        {
                            deletedAttachments.Add(item);
                        }
                    }
                }

                if (deletedAttachments.Any())
                {
                    if (e.AttachmentAction == AttachmentAction.Remove)
                    {
                        // These attachments are always needed, hence the user gets a warning first
                        bAddAttachment = false;
                        SynMessageBoxResult dr = SynMessageBox.Show(UserMessages.UserMustAddStandardAttachmentsToHaveCompleteMusterbericht,
                            UserMessages.CompleteMusterbericht, GarlaLio.MainWindow.Instance, SynMessageBoxIcons.Warning);
                    }
                    else if (e.AttachmentAction == AttachmentAction.SaveAs || e.AttachmentAction == AttachmentAction.Print)
                    {
                        WpSoftDatabase msDb = new WpSoftDatabase(Settings.Instance.CurrentGarlaLioDbSettings);
                        try
                        {
                            foreach (Attachment attachment in deletedAttachments)
                            {
                                Attachment databaseAttachment = msDb.Attachments.Find(attachment.Id);
                                msDb.Delete(attachment);

                                if (databaseAttachment != null)
                                {
                                    if (!databaseAttachment.FileContent.SequenceEqual(attachment.FileContent))
                                    {
                                        attachment.EntityState = EntityState.Modified;
                                        attachment.FileContent = databaseAttachment.FileContent;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            msDb?.Dispose();
                        }
                    }
                }
            }


            if (bAddAttachment)
            {
                base.AttachmentBox_AttachmentActionChanged(sender, e);
            }

            // The search index is marked dirty on every SaveAs or Print, whatever the sender;
            // SetFullTextSearchIndexDirty has an empty body here.
            if (e.AttachmentAction == AttachmentAction.SaveAs || e.AttachmentAction == AttachmentAction.Print)
            {
                Settings.Instance.CurrentSavefile.SetFullTextSearchIndexDirty();
            }
        }


        private void Musterbericht_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors inside the chapters, so only changes
            // raised by the tab control itself are handled.
            if (!Equals(tabControl, e.OriginalSource))
            {
                return;
            }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                WpBasicPage currentPage = GetActivePage();

                MusterberichtSubBasicPage selectedPage = currentPage as MusterberichtSubBasicPage;
                if (selectedPage != null)
                {
                    // The selected chapter is initialised again on every selection, and then every
                    // chapter refreshes through UpdateAllInformationFromLinkedFietures.
                    selectedPage.InitPage();
                }

                ObservableCollection<WpBasicPage> effectedPages = Pages;
                foreach (WpBasicPage page in effectedPages)
                {
                    MusterberichtSubBasicPage effectedPage = page as MusterberichtSubBasicPage;
                    if (effectedPage != null)
                    {
                        effectedPage.UpdateAllInformationFromLinkedFietures();
                    }
                }

                // Scrolls the selected tab header into view in the first ScrollContentPresenter
                // inside the tab control, using the tab's full size as the rectangle.
                ScrollContentPresenter panel = UIHelper.FindChildren<ScrollContentPresenter>(tabControl).FirstOrDefault();
                if (panel != null && subPagesContainer != null)
                {
                    var subPageItem = subPagesContainer.SelectedItem as TabItem;
                    if (subPageItem != null)
                    {
                        panel.MakeVisible(subPageItem, new Rect(0, 0, subPageItem.ActualWidth, subPageItem.ActualHeight));
                    }
                }
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Ignores a press within the minimum drag distance of _startPoint. Otherwise a left press
        /// makes a UserdefinedPage call ForceAddRtfRichTextSection, marks the event handled and
        /// clears the drag marks; handling the preview event keeps the press from the tab's own
        /// selection, which TabItem_PreviewMouseUp then does.
        /// </summary>
        private void TabItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TabItem tabItem = sender as TabItem;
            UIElement parentelement = (tabItem != null ? VisualTreeHelper.GetParent(tabItem) : null) as UIElement;
            if (parentelement == null)
            {
                return;
            }

            Point mouseDownPos = e.GetPosition(parentelement);
            if ((Math.Abs(mouseDownPos.X - _startPoint.X) <= SystemParameters.MinimumHorizontalDragDistance) &&
                (Math.Abs(mouseDownPos.Y - _startPoint.Y) <= SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }

            if (e.ChangedButton == MouseButton.Left)
            {
                WpBasicPage document = GetPageOfTabItem(tabItem);
                var elem = document as UserdefinedPage;
                elem?.ForceAddRtfRichTextSection();
            }

            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }
            e.Handled = true;
            RemoveDragAdorners();
        }

        /// <summary>
        /// Same distance check, then clears the drag marks and selects the tab on a left release.
        /// </summary>
        private void TabItem_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            TabItem tabItem = e.Source as TabItem;
            UIElement parentelement = (tabItem != null ? VisualTreeHelper.GetParent(tabItem) : null) as UIElement;
            if (parentelement == null)
            {
                return;
            }

            Point mouseDownPos = e.GetPosition(parentelement);
            if ((Math.Abs(mouseDownPos.X - _startPoint.X) <= SystemParameters.MinimumHorizontalDragDistance) &&
                (Math.Abs(mouseDownPos.Y - _startPoint.Y) <= SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }
            RemoveDragAdorners();
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            if (!tabItem.IsSelected)
            {
                tabItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Starts a drag of the tab itself with the Move effect once the pointer is outside the
        /// minimum drag distance around _startPoint with the left button down; no drag starts while
        /// marks from one are present. DragDrop.DoDragDrop returns only when the drag ends.
        /// </summary>
        private void TabItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragAdorner != null)
            {
                return;
            }
            TabItem tabItem = e.Source as TabItem;
            UIElement parentelement = (tabItem != null ? VisualTreeHelper.GetParent(tabItem) : null) as UIElement;
            if (parentelement == null)
            {
                return;
            }

            Point mouseDownPos = e.GetPosition(parentelement);
            if ((Math.Abs(mouseDownPos.X - _startPoint.X) <= SystemParameters.MinimumHorizontalDragDistance) &&
                (Math.Abs(mouseDownPos.Y - _startPoint.Y) <= SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }

            if (Mouse.PrimaryDevice.LeftButton == MouseButtonState.Pressed)
            {
                e.Handled = true;
                DragDrop.DoDragDrop(tabItem, tabItem, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Runs for the tab under the pointer during a drag. It builds both marks on the first
        /// call, moves the tab picture to the pointer and places the insertion bar at the hovered
        /// tab's left edge.
        /// </summary>
        private void TabItem_PreviewDragOver(object sender, DragEventArgs e)
        {
            TabItem tabItem = sender as TabItem;
            UIElement parentelement = (tabItem != null ? VisualTreeHelper.GetParent(tabItem) : null) as UIElement;
            if (parentelement == null)
            {
                return;
            }

            Point mouseDownPos = e.GetPosition(parentelement);
            if ((Math.Abs(mouseDownPos.X - _startPoint.X) <= SystemParameters.MinimumHorizontalDragDistance) &&
                (Math.Abs(mouseDownPos.Y - _startPoint.Y) <= SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }

            if (_dragAdorner == null)
            {
                // build drag mark
                Rectangle rectBefore = new Rectangle();
                // The picture copies the tab under the pointer at the first drag-over, and both
                // marks ignore hit testing so drag events reach the tabs beneath.
                rectBefore.Fill = new VisualBrush(tabItem);
                rectBefore.Width = tabItem.RenderSize.Width;
                rectBefore.Height = tabItem.RenderSize.Height;
                rectBefore.IsHitTestVisible = false;
                _dragAdorner = new ElementOffsetAdorner(this, rectBefore);

                Rectangle rectNext = new Rectangle();
                rectNext.Fill = new SolidColorBrush(SystemColors.HighlightColor);
                rectNext.Width = 15;
                rectNext.Height = 20;
                rectNext.IsHitTestVisible = false;
                _dragAdornerNext = new ElementOffsetAdorner(this, rectNext);
            }

            if (_dragAdorner == null)
            {
                return;
            }

            _dragAdorner.Visibility = Visibility.Visible;
            Point relativePoint = e.GetPosition(_dragAdorner.AdornedElement);
            // Only positive coordinates update _startPoint, so the picture stays at its last
            // position while the pointer is above or left of the page.
            if (relativePoint.X > 0 && relativePoint.Y > 0)
            {
                _startPoint = relativePoint;
            }
            _dragAdorner.Offset = _startPoint;
            _dragAdorner.InvalidateArrange();

            TabItem draggedTab = e.Data.GetData(typeof(TabItem)) as TabItem;
            if (_dragAdornerNext == null)
            {
                return;
            }

            // Converts the hovered tab's top-left corner into tab control coordinates; the bar
            // sits 5 units left of it at a fixed height of 20.
            Point point = tabItem.PointToScreen(new Point(0, 0));
            point = tabControl.PointFromScreen(point);
            _dragAdornerNext.Offset = new Point(point.X - 5, 20);
            _dragAdornerNext.InvalidateArrange();

            TabControl parentTabControl = tabItem.Parent as TabControl;
            TabItem nextTabItem = null;
            if (parentTabControl != null && draggedTab != null)
            {
                int index = parentTabControl.Items.IndexOf(draggedTab);
                if (index + 1 < parentTabControl.Items.Count)
                {
                    nextTabItem = (TabItem)parentTabControl.Items[index + 1];
                }
            }

            // The bar hides over the dragged tab and over the tab right after it, the two places
            // where TabItem_Drop moves nothing.
            _dragAdornerNext.Visibility = !Equals(tabItem, draggedTab) && !Equals(tabItem, nextTabItem)
                ? Visibility.Visible
                : Visibility.Hidden;
        }

        /// <summary>
        /// Leaving a tab starts the hide timer once; entering a tab within the second stops it, so
        /// moving across tabs keeps the marks.
        /// </summary>
        private void TabItem_DragLeave(object sender, DragEventArgs e)
        {
            if (_dragAdorner == null)
            {
                return;
            }

            if (timer.Enabled)
            {
                return;
            }
            timer.Start();
        }

        private void TabItem_DragEnter(object sender, DragEventArgs e)
        {
            if (_dragAdorner == null)
            {
                return;
            }

            if (!timer.Enabled)
            {
                return;
            }
            timer.Stop();
        }

        /// <summary>
        /// Fires once per start: it disables the timer and hides the marks without releasing them,
        /// so the next drag-over shows them again.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Enabled = false;
            if (_dragAdorner == null)
            {
                return;
            }
            _dragAdorner.Visibility = Visibility.Hidden;
            if (_dragAdornerNext != null)
            {
                _dragAdornerNext.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Moves the dragged tab to the index the target tab has after the removal, so it lands
        /// before the target, and never to index 0. Example: C,a,b,c,d with d dropped on b becomes
        /// C,a,d,b,c; C,a,b,c with b dropped on C becomes C,b,a,c.
        /// </summary>
        private void TabItem_Drop(object sender, DragEventArgs e)
        {
            timer.Stop();
            TabItem movedTab = e.Source as TabItem;
            TabItem dragingTab = e.Data.GetData(typeof(TabItem)) as TabItem;
            if (movedTab == null || dragingTab == null)
            {
                return;
            }

            // A drop without any drag-over has no marks and changes nothing.
            if (_dragAdorner == null)
            {
                return;
            }
            RemoveDragAdorners();

            // This local tabControl is the dropped-on tab's parent and hides the field of the same
            // name.
            TabControl tabControl = movedTab.Parent as TabControl;
            if (tabControl == null)
            {
                return;
            }

            if (Equals(movedTab, dragingTab))
            {
                return;
            }

            // do not move the dragged item, if it is dropped on the item right after it
            int dropIndex = tabControl.Items.IndexOf(dragingTab);
            if ((dropIndex + 1) < tabControl.Items.Count)
            {
                if (Equals(movedTab, tabControl.Items[dropIndex + 1]))
                {
                    return;
                }
            }

            // move tabItem to the correct position
            tabControl.Items.Remove(dragingTab);
            int index = tabControl.Items.IndexOf(movedTab);
            if (index < 1)
            {
                // deckblatt is not movable.
                index = 1;
            }
            tabControl.Items.Insert(index, dragingTab);
            bool selected = tabControl.Items.MoveCurrentTo(dragingTab);
            tabControl.SelectedItem = dragingTab;

            // Only the chapter numbers are renewed; the contents page is not rebuilt here, and the
            // new order is stored only by SavePage.
            SetTitleNumbers();
        }

        private void RemoveDragAdorners()
        {
            // RefreshLayout is called on each mark before it is released; the next drag-over
            // builds new ones.
            if (_dragAdorner != null)
            {
                _dragAdorner.RefreshLayout();
                _dragAdorner = null;
            }
            if (_dragAdornerNext != null)
            {
                _dragAdornerNext.RefreshLayout();
                _dragAdornerNext = null;
            }
        }

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// Name of the year-end setting under which the tab order is kept; each tab's position is
        /// a setting of the same year-end named after the tab item.
        /// </summary>
        private const string TAB_PAGE_HEADER_NUMBER_KEY = "MusterberichtTabPageHeaderNumber";

        /// <summary>
        /// Whether the page is opened by the user's double click; nothing in this product tells, so no
        /// progress window is shown while the chapters are built.
        /// </summary>
        private bool ConsiderUserDoubleClicked { get; set; }

        /// <summary>
        /// The text of the title exported as HTML; the chapters clear it before they number their titles.
        /// </summary>
        public string TitleHtmExport { get; set; }

        /// <summary>
        /// The page's own print setup (WpBasicPage.PrintOptions); its orientation is the one the preview and the PDF start from.
        /// </summary>
        private WpPrintOptions PageSetup => PrintOptions;

        /// <summary>
        /// A tab position setting: one of this year-end's settings named after a tab item.
        /// </summary>
        private bool IsTabHeaderNumberSetting(WpSetting setting, WpSetting parentSetting)
        {
            // A setting counts when its domain type and id equal the parent's and its name equals
            // a tab item's name by ordinal comparison.
            return setting.DomainType == parentSetting.DomainType
                && setting.DomainId == parentSetting.DomainId
                && tabControl.Items.OfType<TabItem>().Any(k => string.Equals(k.Name, setting.Name, StringComparison.Ordinal));
        }

        /// <summary>
        /// Attaches the drag and drop handlers of the tab items, which ClosePage removes again.
        /// </summary>
        private void RegisterTabControl(TabControl tabs)
        {
            foreach (var tabItem in tabs.Items)
            {
                if (tabItem is TabItem item)
                {
                    // AllowDrop lets the tab item receive DragEnter, DragLeave, PreviewDragOver
                    // and Drop.
                    item.AllowDrop = true;
                    item.PreviewMouseDown += TabItem_PreviewMouseDown;
                    item.PreviewMouseUp += TabItem_PreviewMouseUp;
                    item.PreviewMouseMove += TabItem_PreviewMouseMove;
                    item.Drop += TabItem_Drop;
                    item.PreviewDragOver += TabItem_PreviewDragOver;
                    item.DragEnter += TabItem_DragEnter;
                    item.DragLeave += TabItem_DragLeave;
                }
            }
        }

        /// <summary>
        /// No tab of this product sits in a scrollable tab panel of its own.
        /// </summary>
        private WpBasicPage GetScrollableTabPanelItemWpBasicPage(TabItem tabItem)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// The program settings the model audit report main page reads, under the names it uses.
    /// </summary>
    internal sealed class MusterberichtSettings
    {
        /// <summary>
        /// One instance, created by the static initializer and shared by every use of Settings in
        /// the page.
        /// </summary>
        public static MusterberichtSettings Instance { get; } = new MusterberichtSettings();

        /// <summary>
        /// Forwarded on each read; CurrentGarlaLioDbSettings and PdfPrinter likewise build their
        /// value per read, while Options and CurrentSavefile are created once with the instance.
        /// </summary>
        public WpSettingsManager WpSettingsManager => WpSettingsManager.Instance;

        public MusterberichtOptions Options { get; } = new MusterberichtOptions();

        public string CurrentGarlaLioDbSettings => WpSingleton.Instance.BuildCurrentConnectionString();

        public WpPrinter PdfPrinter => GarlaLio.Documents.Helpers.PrintSignatures.GetSelectedPrinter();

        public MusterberichtSavefile CurrentSavefile { get; } = new MusterberichtSavefile();

        /// <summary>
        /// Nothing in this product records that a document was printed.
        /// </summary>
        public void PrintingDone(WpDocument document)
        {
        }

        internal sealed class MusterberichtOptions
        {
            /// <summary>
            /// Whether the audit opinion page takes part in saving and printing; nothing in this
            /// product sets it.
            /// </summary>
            public bool UseBestaetigungsvermerk { get; set; }
        }

        internal sealed class MusterberichtSavefile
        {
            /// <summary>
            /// This product keeps no full-text search index.
            /// </summary>
            public void SetFullTextSearchIndexDirty()
            {
            }
        }
    }
}
