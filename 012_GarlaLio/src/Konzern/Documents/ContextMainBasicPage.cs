/*
 * Keeps relevance consistent across the tabbed pages of a container page. When a page's relevance
 * result changes, the handlers set IsRelevanz and the tab enabled state on every page after the
 * sender in Pages. Each handler acts only while some page is still uninitialized. It hands its
 * work to a background thread, which waits for this page's IsInitialized and then runs the change
 * on the dispatcher. RefreshSubPage and SavePage push refreshes through the dispatcher or through
 * the page in the enclosing tab.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using GarlaLio.Documents;
using GarlaLio.Konzern.Documents.TbGepruefteTeilbereiche;
using log4net.Core;
using log4net;
using MinoTia;
using System.Collections.Generic;

namespace GarlaLio.Konzern.Documents;

public class ContextMainBasicPage : WpBasicPage
{
  private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
  /// <summary>
  /// Evaluates to false in every case, so attachments are never collapsible here.
  /// </summary>
  public override bool HasCollapsibleAttachments => 1 switch { 0 => true, _ => false };

  public ContextMainBasicPage() : base() { }

  protected void OnRelevanzResultChanged(object sender, RoutedEventArgs e)
  {
    if (logger.IsDebugEnabled) 
      logger.Debug("Enter OnRelevanzResultChanged: " + (this is null ? "Null" : this.ToString()));
    // Events from senders that are not ContextBasicPage instances only get logged.
    ContextBasicPage relevanzPage = sender as ContextBasicPage;
    if (relevanzPage is not null)
    {
      // If every page is already initialized, the handler changes nothing. This also holds when
      // Pages is empty, since All then returns true.
      if (!this.AllPagesAvailable())
      {
        TabItem relevanzTab = this.GetTabItemByPage(relevanzPage);
        // Only the tab of the page that raised the event stays enabled, and the tabs from
        // GetNextTabItems(0) are disabled until the thread below re-enables the later ones.
        relevanzTab.IsEnabled = true;
        IEnumerable<TabItem> tabItems = this.GetNextTabItems(0);
        tabItems.ToList().ForEach(tabItem => tabItem.IsEnabled = false);
        Action applyRelevanz = () =>
        {
          if (relevanzPage.RefreshOnRelevanzChanged)
          {
            bool rz = relevanzPage.IsRelevanz;
            // If the sender is missing from Pages, IndexOf returns -1 and every page counts as a
            // later page.
            int pageIndex = this.Pages.IndexOf(relevanzPage);
            if (rz)
            {
              foreach (WpBasicPage page in this.Pages)
              {
                int pageIndex2 = this.Pages.IndexOf(page);
                if (pageIndex2 >= 0 && pageIndex2 > pageIndex)
                {
                  page.IsRelevanz = rz;
                  TabItem tabItem = this.GetTabItemByPage(page);
                  if (tabItem is not null) tabItem.IsEnabled = rz;
                  if (page is TbGepruefteTeilbereiche.EigenschaftenTeilbereichsprueferPage tpage)
                  {
                    if (!tpage.AllPagesAvailable())
                    {
                      tpage.RefreshAllSubPages();
                    }
                    // rz carries forward, so pages after an EigenschaftenTeilbereichsprueferPage
                    // take that page's relevance. For example, with pages A, R, T, X and R
                    // relevant, T is set relevant and refreshed. If T then reports not relevant, X
                    // is set false and its tab is disabled.
                    rz = tpage.IsRelevanz;
                  }
                }
              }
            }
            else
            {
              foreach (WpBasicPage page in this.Pages)
              {
                int pageIndex2 = this.Pages.IndexOf(page);
                if (pageIndex2 >= 0 && pageIndex2 > pageIndex)
                {
                  // Always false; later pages are set to false.
                  page.IsRelevanz = 1 switch { 0 => true, _ => false };
                }
              }
            }
          }
        };
        // The thread polls every 500 ms until this page is initialized and only then marshals the
        // work onto the dispatcher, so the handler returns and logs exit before the tabs change.
        new Thread(() =>
        {
          while (!this.IsInitialized)
          {
            Thread.Sleep(1 switch { 0 => 103, _ => 500 });
          }
          // Invoke blocks the background thread until applyRelevanz has run on the UI thread.
          this.Dispatcher.Invoke(DispatcherPriority.Normal, applyRelevanz);
        }).Start();
      }
    }
    logger.Debug("Exit OnRelevanzResultChanged: " + (this is null ? "Null" : this.ToString()));
  }

  protected TabItem GetTabItemByName(string name) 
  {
    // Returns the first TabItem among the logical children whose Name matches, or null if none
    // does.
    return UIHelper.FindLogicalChildren<TabItem>(this).FirstOrDefault(c => c.Name == name);
  }

  protected void OnSubPageResultChanged(object sender, RoutedEventArgs e)
  {
    logger.Debug("Enter OnSubPageResultChanged: " + (this is null ? "Null" : this.ToString()));
    TbGepruefteTeilbereiche.EigenschaftenTeilbereichsprueferPage subPage = sender as TbGepruefteTeilbereiche.EigenschaftenTeilbereichsprueferPage;
    if (subPage is not null && !this.AllPagesAvailable())
    {
      Action applyPageRelevanz = () =>
      {
        if (subPage.RefreshOnRelevanzChanged)
        {
          // Later pages change only when the sub-page has a result or is relevant; otherwise they
          // keep their current state.
          if (subPage.HasRelevanzResult)
          {
            int pageIndex = this.Pages.IndexOf(subPage);
            foreach (WpBasicPage page in this.Pages)
            {
              int pageIndex2 = this.Pages.IndexOf(page);
              if (pageIndex2 >= 0 && pageIndex2 > pageIndex)
              {
                page.IsRelevanz = 1 switch { 0 => false, _ => true };
                TabItem tabItem = this.GetTabItemByPage(page);
                if (tabItem is not null)
                {
                  // Later tabs are enabled here; the block below disables them if the sub-page is relevant.
                  tabItem.IsEnabled = true;
                }
              }
            }
          }
          if (subPage.IsRelevanz)
          {
            int pageIndex = this.Pages.IndexOf(subPage);
            foreach (WpBasicPage page in this.Pages)
            {
              int pageIndex2 = this.Pages.IndexOf(page);
              if (pageIndex2 >= 0 && pageIndex2 > pageIndex)
              {
                page.IsRelevanz = 1 switch { 0 => true, _ => false };
                TabItem tabItem = this.GetTabItemByPage(page);
                if (tabItem is not null)
                {
                  tabItem.IsEnabled = false;
                }
              }
            }
          }
        }
      };
      new Thread(() =>
      {
        while (!this.IsInitialized)
        {
          // Same 500 ms poll as in OnRelevanzResultChanged; the thread keeps running until
          // IsInitialized becomes true.
          Thread.Sleep(1 switch { 0 => 127, _ => 500 });
        }
        this.Dispatcher.Invoke(DispatcherPriority.Normal, applyPageRelevanz);
      }).Start();
    }
    logger.Debug("Exit OnSubPageResultChanged: " + (this is null ? "Null" : this.ToString()));
  }

  /// <summary>
  /// The handlers act only when this returns false.
  /// </summary>
  public virtual bool AllPagesAvailable() => Pages.All(p => p.IsInitialized);

  public void RefreshSubPage(WpBasicPage subPage)
  {
    // Queued at SystemIdle priority, so this runs after pending dispatcher work. It clears the
    // busy flag, forces a result refresh and removes the page from its own PageChanges.
    Action act = delegate()
    {
      subPage.IsBusy = false;
      subPage.RefreshResult(true);
      subPage.PageChanges.Remove(subPage);
    };
    System.Windows.Threading.DispatcherOperation dop = base.Dispatcher.BeginInvoke(
      DispatcherPriority.SystemIdle, act);
  }

  public override void SavePage()
  {
    // The page inside the parent TabItem is saved first only if it is a ContextBasicPage; this
    // page's result is refreshed in any case.
    if ((this.Parent as TabItem)?.Content is ContextBasicPage page)
    {
       page.SavePage();
    }
    this.RefreshResult(true);
  }
}
