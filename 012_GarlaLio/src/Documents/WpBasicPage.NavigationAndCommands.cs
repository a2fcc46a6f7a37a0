using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Holders;
using Microsoft.Practices.Prism.Events;
using Unity;
using MinoTia;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Printing;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {
        #region methods
        private void subPagesContainer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tabItem = e.OriginalSource as TabItem;
            if (tabItem != null)
            {
                // Cancel the click when the switch is refused, so the tab control never selects
                // the clicked tab.
                e.Handled = CanSwitchSubPage(tabItem) == false;
            }
        }

        /// <summary>
        /// Returns false when the target tab holds a MusterberichtSubBasicPage that has not been
        /// calculated once, when the target tab is hidden, or when the user cancels the save
        /// prompt. Returns true in every other case, including a click on the tab that is already
        /// active.
        /// </summary>
        protected bool CanSwitchSubPage(TabItem newTabItem)
        {
            var page = GetActivePage();

            var tabItem = GetTabItemByPage(page);

            // A tab whose content is not a MusterberichtSubBasicPage, or has no content at all,
            // gives null here and skips the calculation check.
            var page1 = this.GetPageOfTabItem(newTabItem) as MusterberichtSubBasicPage;
            if (page1 != null)
            {
                if (!page1.CalculatedOnce)
                {
                    return false;
                }
            }

            if (!newTabItem.IsVisible)
            {
                return false;
            }

            // Only ask to save when leaving a different tab. Clicking the active tab again never
            // prompts.
            if (page != null && tabItem != newTabItem && page.HasSaveAttachmentMethodAndShouldPerform)
            {
                if (page.ShouldAskForSave)
                {
                    // Any result other than Cancel, No or Yes falls through and returns true
                    // without setting the selection.
                    switch (page.AskSaveChanges())
                    {
                        case SynMessageBoxResult.Cancel:
                            return false;
                        case SynMessageBoxResult.No:
                            subPagesContainer.SelectedItem = newTabItem;
                            break;
                        case SynMessageBoxResult.Yes:
                            page.SaveChanges();
                            // Check visibility again because SaveChanges may hide the target tab.
                            // In that case the selection is not set here, but true is still
                            // returned.
                            if (newTabItem.IsVisible)
                            {
                                subPagesContainer.SelectedItem = newTabItem;
                            }
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Get subpages of this page.
        /// </summary>
        /// <returns>List of subpages or null, if there are no subpages.</returns>
        public ObservableCollection<WpBasicPage> GetSubPages()
        {
            // May be null when there are no subpages, as the summary states.
            return this.Pages;
        }

        /// <summary>
        /// Get the currently active page.
        /// </summary>
        /// <returns>The active page.</returns>
        public WpBasicPage GetActivePage()
        {
            // A page without subpages counts as its own active page.
            if (!this.HasSubPages)
            {
                return this;
            }
            // SelectedValue is cast to TabItem, so the container must hold TabItem objects
            // directly. Gives null when nothing is selected.
            return this.GetPageOfTabItem((TabItem)(this.subPagesContainer.SelectedValue));
        }

        /// <summary>
        /// Get the page which is displayed in tabItem.
        /// </summary>
        /// <param name="tabItem">The tabItem selected.</param>
        /// <returns>The page of tabItem of null, if the tabItem is empty.</returns>
        public WpBasicPage GetPageOfTabItem(TabItem tabItem)
        {
            var page = (WpBasicPage)null;
            if (tabItem != null)
            {
                if (tabItem.Content != null)
                {
                    // SetTabItemContent hosts the page in a Frame and keeps it in Tag
                    page = (tabItem.Tag ?? tabItem.Content) as WpBasicPage;
                }
            }
            return page;
        }

        /// <summary>
        /// Get index of the tabItem in subPagesContainer which displayed the given page.
        /// </summary>
        /// <param name="page">The page to look for.</param>
        /// <returns>The index in subPagesContainer of the tabItem of the page, or -1 if the page is not present.</returns>
        public int GetTabItemIndexByPage(WpBasicPage page)
        {
            if (this.subPagesContainer == null)
            {
                return -1;
            }
            // The match is by reference on the tab's page (Tag, else content). Tabs that have not been filled have
            // null content, so passing null finds the first empty tab.
            var tabItem = this.subPagesContainer.Items.OfType<TabItem>().FirstOrDefault(tabI => (tabI.Tag ?? tabI.Content) == page);
            if (tabItem == null)
            {
                return -1;
            }
            return this.subPagesContainer.Items.IndexOf(tabItem);
        }

        /// <summary>
        /// Get the TabItem by the page.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public TabItem GetTabItemByPage(WpBasicPage page)
        {
            var index = this.GetTabItemIndexByPage(page);
            if (index >= 0)
            {
                // The index comes from the same Items collection, so the item at that index is the
                // tab that was just found.
                return subPagesContainer.Items.GetItemAt(index) as TabItem;
            }
            return null;
        }

        /// <summary>
        /// Get the TabItems after entry index, which have never been shown before.
        /// </summary>
        /// <param name="startTabIndex">The tabItem index from where to start looking for new items.</param>
        /// <returns>TabItems with no page displayed.</returns>
        public IEnumerable<TabItem> GetNextTabItems(int startTabIndex)
        {
            Logger.Debug("GetNextTabItems startet");
            if (this.subPagesContainer != null)
            {
                // The index i counts only TabItem entries, because OfType comes before Where. It
                // matches the container index only when every item is a TabItem. The query is
                // lazy, so it runs against Items as they are when it is enumerated.
                return this.subPagesContainer.Items.OfType<TabItem>().Where(
                    (tabItem, i) =>
                        {

                            // Selects the tabs after startTabIndex that have no content yet,
                            // meaning their page was never created.
                            return ((i > startTabIndex) == true && (tabItem.Content == null) == true) == true;
                        });
            }
            return Enumerable.Empty<TabItem>();
        }
        #endregion
        #region Event Handling
        /// <summary>
        /// Unity injects this through the Dependency attribute. NextPage_Executed uses it without a
        /// null check.
        /// </summary>
        [Dependency]
        public IEventAggregator EventAggregator
        {
            get
            {
                return eventAggregator;
            }
            set
            {
                eventAggregator = value;
            }
        }

        public bool HasNextPage
        {
            get
            {
                var newIndex = -1;

                if (this.HasSubPages)
                {
                    // Scans forward from the selected tab for the first visible one. When nothing
                    // is selected, SelectedIndex is -1 and the scan starts at 0.
                    for (var i = this.subPagesContainer.SelectedIndex + 1; i < this.subPagesContainer.Items.Count; i++)
                    {
                        if (((TabItem)this.subPagesContainer.Items.GetItemAt(i)).IsVisible)
                        {
                            newIndex = i;
                            break;
                        }
                    }
                }

                // The result is newIndex > 0, not >= 0. With no selection, a visible first tab at
                // index 0 does not count as a next page.
                return newIndex > 0;
            }
        }

        #region NextPage Event

        /// <summary>
        /// Handles the Execute event of the cmdNextPage control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextPage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Publishes a selection request for this page. It does not change the tab here;
            // GotoNextPage does that.
            var newArgs = new GarlaLio.Helpers.Events.NextPageEvent { SourcePage = this };
            var defaultPageActionsUserControl =
                UIHelper.FindLogicalChildren<DefaultPageActionsUserControl>(this).FirstOrDefault();
            if (defaultPageActionsUserControl != null)
            {
                var sender1 = defaultPageActionsUserControl.NextPage;
                var guid = Guid.Empty;
                // Attach NextPage only when it is not Guid.Empty, so subscribers see WDefaultpDocumentId
                // unset when no id was given.
                if (!guid.Equals(sender1))
                {
                    newArgs.WDefaultpDocumentId = sender1;
                }
            }

            EventAggregator.GetEvent<GarlaLio.Helpers.Events.NextPageEvent>().Publish(newArgs);
        }

        public void GotoNextPage()
        {
            // Without a container, newIndex stays -1 and nothing is selected.
            var lastIndex = this.subPagesContainer != null ? this.subPagesContainer.SelectedIndex : -1;
            var newIndex = lastIndex;
            if (this.subPagesContainer != null)
            {
                newIndex = this.FindNextTabIndex(lastIndex);
                var page = this.GetActivePage();

                // The save flags are read from this page, but the prompt and the save run on the
                // active subpage.
                if (this.HasSaveAttachmentMethodAndShouldPerform)
                {
                    if (page != null && page.ShouldAskForSave)
                    {
                        switch (page.AskSaveChanges())
                        {
                            case SynMessageBoxResult.Cancel:
                                // Cancel and any unlisted result keep the current tab. Writing the
                                // same SelectedIndex back has no visible effect.
                                newIndex = lastIndex;
                                break;
                            case SynMessageBoxResult.No:
                                newIndex = this.FindNextTabIndex(lastIndex);
                                break;
                            case SynMessageBoxResult.Yes:
                                page.SaveChanges();
                                // Search again after saving, because saving can change which tabs
                                // are visible.
                                newIndex = this.FindNextTabIndex(lastIndex);
                                break;
                            default:
                                newIndex = lastIndex;
                                break;
                        }
                    }
                }

                // Runs in every case. When no later tab is visible, FindNextTabIndex returns the
                // start index, so the selection stays.
                this.subPagesContainer.SelectedIndex = newIndex;
            }
        }

        /// <summary>The page saves its own data and may do so now.</summary>
        public bool HasSaveAttachmentMethodAndShouldPerform => CanPageBeSaved;

        /// <summary>Unsaved changes on the page make leaving it ask first.</summary>
        public bool ShouldAskForSave => IsPageDirty;

        /// <summary>Asks whether the changes are to be saved (Yes, No or Cancel).</summary>
        public SynMessageBoxResult AskSaveChanges()
        {
            return SynMessageBox.Show("Sollen die Änderungen gespeichert werden?", "Speichern", SynMessageBoxButtons.YesNoCancel, SynMessageBoxIcons.Question);
        }

        public void SaveChanges()
        {
            SavePage();
        }

        public virtual bool CheckSaveChanges()
        {
            // Defaults to true. Only Cancel blocks the caller, and No leaves the changes unsaved.
            bool checkSaveChangesReturnValue = true;
            if (this.HasSaveAttachmentMethodAndShouldPerform)
            {
                if (this.ShouldAskForSave)
                {
                    var result = this.AskSaveChanges();
                    switch (result)
                    {
                        case SynMessageBoxResult.No:
                            break;
                        case SynMessageBoxResult.Cancel:
                            checkSaveChangesReturnValue = false;
                            break;
                        case SynMessageBoxResult.Yes:
                            this.SaveChanges();
                            break;
                    }
                }
            }
            return checkSaveChangesReturnValue;
        }


        public virtual bool CanGoNext()
        {
            var returnValue = this.IsValid;
            return returnValue;
        }


        /// <summary>
        /// Returns startTabIndex when no later tab is visible. Every item must be a TabItem or the
        /// cast throws.
        /// </summary>
        private int FindNextTabIndex(
            int startTabIndex)
        {
            // Default: remain on the same tabItem
            var newIndex = startTabIndex;

            // Search for the next visible tabItem and return its index.
            for (var i = startTabIndex + 1; i < this.subPagesContainer.Items.Count; i++)
            {
                if (((TabItem)this.subPagesContainer.Items.GetItemAt(i)).IsVisible)
                {
                    newIndex = i;
                    break;
                }
            }

            return newIndex;
        }
        #endregion

        #region ResultChanged Event
        // Implemented with Routed Events
        public event RoutedEventHandler ResultChanged
        {
            add
            {
                this.AddHandler(ResultChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(ResultChangedEvent, value);
            }
        }

        public void RaiseResultChangedEvent()
        {
            var newArgs = new RoutedEventArgs(ResultChangedEvent);
            this.RaiseEvent(newArgs);
        }
        #endregion

        #region PageSaved Event
        // Implemented with Routed Events
        public event RoutedEventHandler PageSaved
        {
            add
            {
                this.AddHandler(PageSavedEvent, value);
            }
            remove
            {
                this.RemoveHandler(PageSavedEvent, value);
            }
        }

        public void RaisePageSavedEvent()
        {
            var newArgs = new RoutedEventArgs(PageSavedEvent);
            this.RaiseEvent(newArgs);
        }
        #endregion

        #region PageInitialized Event
        // Implemented with Routed Events
        public event RoutedEventHandler PageInitialized
        {
            add
            {
                this.AddHandler(PageInitializedEvent, value);
            }
            remove
            {
                this.RemoveHandler(PageInitializedEvent, value);
            }
        }

        /// <summary>True once PageInitialized has been raised.</summary>
        public bool WasRaised { get; private set; }

        public void RaisePageInitializedEvent()
        {
            var newArgs = new RoutedEventArgs(PageInitializedEvent);
            // Set before raising, so handlers already see WasRaised as true.
            this.WasRaised = true;
            this.RaiseEvent(newArgs);
        }
        #endregion

        #region LoadPage Event

        /// <summary>
        /// Handles the Execute event of the LoadPage command.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadPage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Acts only when the command sender is a WpBasicPage.
            var sender1 = sender as WpBasicPage;
            if (sender1 != null)
            {
                this.LoadPage();
            }
        }


        #endregion

        #region SavePage Event

        /// <summary>
        /// Nothing sets it, so SavePage_Executed never raises the extra saved event for a DefaultPrinter attachment.
        /// </summary>
        private bool raiseSavedEventForDefaultPrinter;

        /// <summary>
        /// Handles the Execute event of the cmdSavePage control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SavePage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var sender1 = sender as WpBasicPage;
            if (sender1 != null)
            {
                this.SaveChanges();
                // Raised after SaveChanges, so handlers see the saved state.
                this.RaisePageSavedEvent();
            }
            // Runs even when the sender was not a WpBasicPage. Raises PageSavedEvent for the first
            // attachment marked DefaultPrinter only, then stops.
            if (this.raiseSavedEventForDefaultPrinter)
            {
                var tb = UIHelper.FindLogicalChildren<SynAttachmentBox>(this).FirstOrDefault();
                if (tb != null)
                {
                    foreach (Attachment attachment in tb.AttachmentList.Items)
                    {
                        if (attachment.DefaultPrinter)
                        {
                            this.RaisePageSavedEvent();
                            return;
                        }
                    }
                }
            }
        }

        private void SavePage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Saving is allowed outside read-only mode of the open client.
            e.CanExecute = WpSingleton.Instance.IsMandantReadonly == false;
        }


        #endregion
        #region PrintPage Event

        /// <summary>
        /// Handles the Execute event of the PrintPage command.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintPage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // While attachments are printing, the command goes to the printing service only. When
            // no service is set, nothing is printed and no event is raised.
            var isPrinting = SynAttachmentBox.IsPrinting;
            if (isPrinting)
            {
                var service = attachmentPrintingService;
                if (service == null)
                {
                    return;
                }

                service.PrintAttachments(WpDocument.Attachments.ToList(), Helpers.PrintSignatures.GetSelectedPrinter());
                return;
            }
            var sender1 = sender as WpBasicPage;
            if (sender1 != null)
            {
                this.PrintPage();
            }
        }

        private void PrintPosition_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WpBasicPage seiS3e = this;

            // Falls back to this page when there is no active page.
            if (this.GetActivePage() != null)
            {
                seiS3e = this.GetActivePage();
            }

            // Sends the request with an empty string as the first argument.
            var request = new MainWindow.PageRequest("", seiS3e);
            (Application.Current.MainWindow as MainWindow)?.PrintPdfPageCommand.Execute(request);
        }

        private void PrintPosition_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanBePrinted();
        }


        #endregion


        #region Confirm Commands

        /// <summary>
        /// Handles the Execute event of the cmdConfirmAny control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfirmAny_Executed(object sender, ExecutedRoutedEventArgs e)
        {

            var selectedPage = this.GetActivePage();
            if (selectedPage != null)
            {
                // Clear the selection in every rich text box of the active page before saving it.
                var allSynRichTextBoxes =
                    UIHelper.FindLogicalChildren<SynRichTextBox>(selectedPage)
                        .ToList();
                allSynRichTextBoxes.ForEach(
                    a =>
                    {
                        a.Selection.Select(a.Selection.Start, a.Selection.Start);
                    });
            }
            if (selectedPage != null)
                selectedPage.SavePage();
        }
        private void ConfirmAny_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                var selectedPage = this.GetActivePage();
                if (selectedPage != null)
                {
                    // Enabled only while at least one rich text box is unconfirmed. A page with
                    // none disables the command.
                    e.CanExecute = UIHelper.FindLogicalChildren<SynRichTextBox>(selectedPage).Any(a => a.NeedsConfirmation);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and then the command stays enabled through the fallback
                // below.
                Logger.Error("von mir ", ex);
            }

            // Reached when there is no active page or the check threw.
            e.CanExecute = true;
        }
        #endregion
        #endregion
    }
}
