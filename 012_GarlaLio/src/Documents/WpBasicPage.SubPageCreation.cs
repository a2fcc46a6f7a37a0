/*
 * Builds child pages for the tab items of a page. Every CreatePageForTabsheet overload passes
 * through to the four-argument one. For an enabled tab, that method schedules creation on the
 * dispatcher. For a disabled tab, it creates an unsaved, detached page at once and stores it in
 * the tab's Tag. CreateSubPage does the shared construction for both paths. On the enabled path,
 * SetTabItemContent registers the page in Pages and loads its document values, after which the
 * page is initialised and loaded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Helpers;
using MinoTia;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {
        protected void SetTabItemContent(TabItem tabItem, WpBasicPage page)
        {
            tabItem.Content = new Frame { Content = page };
            // Print orders of 20 000 or less are replaced by a slot derived from the page count,
            // which is read before the Add below. With two pages already present, the new page
            // gets (2 + 1) * 10 000 = 30 000.
            if (page.PrintOrder <= 20_000)
            {
                page.PrintOrder = (Pages.Count + 1) * 10_000;
            }
            tabItem.Tag = page;
            this.Pages.Add(page);
            page.LoadDocumentValues();
            // Attachments are refreshed only when this page has a document.
            if (this.WpDocument != null)
                attachmentUpdatingService?.RefreshAttachments(this);
        }

        public void CreatePageForTabsheet(TabItem tabItem, Type pageType)
        {
            CreatePageForTabsheet(tabItem, pageType, null, String.Empty);
        }

        public void CreatePageForTabsheet(TabItem tabItem, Type pageType, string contextId)
        {
            CreatePageForTabsheet(tabItem, pageType, null, contextId);
        }

        public void CreatePageForTabsheet(TabItem tabItem, Type pageType, RoutedEventHandler resultChangedHandler)
        {
            CreatePageForTabsheet(tabItem, pageType, resultChangedHandler, String.Empty);
        }

        public void CreatePageForTabsheet(TabItem tabItem, Type pageType, RoutedEventHandler resultChangedHandler, string contextId)
        {
            Logger.Info($"Create Page {pageType.Name} for TabSheet {tabItem.Name}");
            // The subscription happens on both paths, and each call adds one more handler to the
            // tab.
            tabItem.IsEnabledChanged += tabItem_IsEnabledChanged;

            if (tabItem.IsEnabled)
            {
                // Creation is deferred: the lambda is queued on the dispatcher and yields for a
                // millisecond before building the page, so the page is not built synchronously
                // inside this call.
                Action action = async () =>
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(1));
                    this.CreatePageForTabsheetSync(tabItem, pageType, contextId, resultChangedHandler);
                };
                this.Dispatcher.BeginInvoke(action); // aufgrund des Debugging-Modus muss das hier aufgerufen werden
            }
            else
            {
                WpBasicPage tempPage = CreateSubPage(pageType, contextId, resultChangedHandler);
                tabItem.Tag = tempPage;
                // The page is marked as not to be saved before it gets a parent.
                tempPage.CanPageBeSaved = false; // make sure this doesn't save itself
                tempPage.ParentPage = this;
                // Change notifications for these two properties are raised so bindings re-read
                // them now that a sub-page exists.
                this.DelayedNotifyPropertyChanged(() => this.IsMainPageFinished);
                this.DelayedNotifyPropertyChanged(() => this.IsMainPageApproved);
            }

            Logger.Info($"Netring Page {pageType.Name} for TabSheet {tabItem.Name} COMPLETED");
        }

        /// <summary>
        /// Creates the page of the given type for a tab of this page: same document, the given
        /// context, and the result handler attached.
        /// </summary>
        protected WpBasicPage CreateSubPage(Type pageType, string contextId, RoutedEventHandler resultChangedHandler)
        {
            // The type must derive from WpBasicPage and have a parameterless constructor, or this
            // cast or creation throws.
            var page = (WpBasicPage)Activator.CreateInstance(pageType);
            page.WpDocument = this.WpDocument;
            // With a null or empty context, the page keeps whatever ContextId it set itself.
            if (!string.IsNullOrEmpty(contextId))
            {
                page.ContextId = contextId;
            }
            if (page.WpDocument != null)
            {
                page.LoadWpFormalfeld();
            }
            if (resultChangedHandler != null)
            {
                page.ResultChanged += resultChangedHandler;
            }
            return page;
        }

        private void CreatePageForTabsheetSync(TabItem tabItem, Type pageType, string contextId, RoutedEventHandler resultChangedHandler)
        {
            var page = CreateSubPage(pageType, contextId, resultChangedHandler);
            // The order here is parent, then content and document values, then InitPage and
            // LoadPage.
            page.ParentPage = this;
            SetTabItemContent(tabItem, page);
            // A tab's page is initialised and loaded as a page opened as a document is (MainWindow.LoadDocument).
            page.InitPage();
            page.LoadPage();
        }

        private void tabItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TabItem tabItem = (sender as TabItem);
            // The page is reloaded only on a false-to-true change, and only the first WpBasicPage
            // found among the tab's logical children is loaded.
            if ((bool)e.NewValue)
            {
                if (!(bool)e.OldValue)
                {
                    var page = tabItem.FindLogicalChildren<WpBasicPage>().FirstOrDefault();
                    page?.LoadPage();
                }
            }
        }

        /// <summary>
        /// The caller does not wait for this method. RaisePageStateChanged runs only after
        /// InitializeAsync(false) has completed.
        /// </summary>
        private async void StartAsyncInitialisation()
        {
            await InitializeAsync(false);
            RaisePageStateChanged(this);
        }

        private void SubscribeRichTextBoxChanges(SynRichTextBox richTextBox)
        {
            // Property changes of the rich text box are routed to SynRichTextBoxPropertyChanged.
            richTextBox.PropertyChanged += SynRichTextBoxPropertyChanged;
        }
    }
}
