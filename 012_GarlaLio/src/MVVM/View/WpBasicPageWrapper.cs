/*
 * Wraps a view model in the base page so the page's finished, approved and dirty state, printing,
 * saving and closing follow that view model. Setting MvvmDataContext or DataContext runs
 * UpdateContentWindow, which moves the content's close, finished and approved event handlers onto
 * ContentWindow and refreshes the bound state properties. Before any print, PopulatePages rebuilds
 * Pages: one derived wrapper per tab for tabbed content, otherwise this wrapper alone. Derived
 * classes must override CreateTabWrapper whenever the content is a WpTabbedViewModel.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Printing;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Reports;
using GarlaLio.Commands;
using GarlaLio.Documents;

using GarlaLio;

namespace GarlaLio.MVVM.View
{
  public class WpBasicPageWrapper : WpBasicPage
  {
    /// <summary>
    /// Backing field for MvvmDataContext; the setter reads it as the previous value so handlers can
    /// be detached from it.
    /// </summary>
    private ViewModelBase mvvmDataContext;
    /// <summary>
    /// Created on the first read of PrintPreviewCmd and reused after that.
    /// </summary>
    private DelegateCommand printCommand;

    /// <summary>The view model the wrapped page shows (a whole screen, or one tab of it: PopulatePages sets each tab's).</summary>
    public ViewModelBase ContentWindow { get; set; }

    /// <summary>The content as a document view model, and the screen it belongs to; written here, read by nothing else.</summary>
    public WpViewModel ContentMainWindow { get; set; }

    /// <summary>
    /// Set to the same object as ContentMainWindow whenever the content is a WpViewModel.
    /// </summary>
    public ViewModelBase MainWindow { get; set; }

    /// <summary>
    /// Only ever written here as an empty string, by PopulateWrapper.
    /// </summary>
    public string MainTitle { get; set; }

    // No counterpart in this product: the update check runs once at start-up (MainWindow
    // RunUpdateDoWork), and the local database and the server database are one (DatabaseType).
    private void StartAutoUpdater() { }

    private static void StartLocalDbSync() { }

    public WpBasicPageWrapper()
    {
      this.Loaded += new RoutedEventHandler(this.WpBasicPage_Loaded);
      // The new value is passed in the previous-value slot. If it is a WpViewModel, its handlers
      // are removed before the handlers on ContentWindow are added, so when both are the same
      // object it ends up with one subscription rather than two.
      this.DataContextChanged += (DependencyPropertyChangedEventHandler) ((sender, e) => this.UpdateContentWindow(e.NewValue));
      this.Visibility = Visibility.Visible;
    }

    public Type GetContentType()
    {
      if (this.ContentWindow != null)
      {
        Type contentType = this.ContentWindow.GetType();
        // GetInterface matches by name, case-sensitively. Content that implements neither named
        // interface falls through to the wrapper's own type.
        if (contentType.GetInterface("IMoneyPlusBalance") != (Type) null || contentType.GetInterface("IMoneyPlusDocument") != (Type) null)
          return contentType;
      }
      return this.GetType();
    }

    public virtual ViewModelBase MvvmDataContext
    {
      get => this.mvvmDataContext;
      set
      {
        ViewModelBase mvvmDataContext = this.mvvmDataContext;
        this.mvvmDataContext = value;
        // Setting DataContext raises DataContextChanged when the value changes, which already runs
        // UpdateContentWindow with the new value. The explicit call below then detaches handlers
        // from the old value.
        this.DataContext = (object) value;
        this.UpdateContentWindow((object) mvvmDataContext);
        this.PopulatePages();
      }
    }

    private void UpdateContentWindow(object previousDataContext)
    {
      // With no content, nothing is subscribed and no property-change notifications are raised.
      if (this.ContentWindow == null)
        return;
      if (this.ContentWindow as WpTabViewModel != null)
      {
        WpTabViewModel content = this.ContentWindow as WpTabViewModel;
        // Reassigns ContentWindow to itself. The cast to WpViewModel on the next line requires
        // WpTabViewModel to derive from it.
        this.ContentWindow = (ViewModelBase) content;
        this.ContentMainWindow = (WpViewModel) content;
      }
      if (previousDataContext != null && previousDataContext as WpViewModel != null)
      {
        WpViewModel viewModel = previousDataContext as WpViewModel;
        // Removing a handler that was never added leaves the event unchanged, so this is harmless
        // for a first assignment.
        viewModel.RequestWindowClose -= new EventHandler(this.OnRequestCloseWindow);
        viewModel.IsFinishedChanged -= new WpViewModel.IsFinishedChangedHandler(this.OnContentIsFinishedChanged);
        viewModel.IsApprovedChanged -= new WpViewModel.IsApprovedChangedHandler(this.OnContentIsApprovedChanged);
      }
      if (this.ContentWindow as WpViewModel != null)
      {
        WpViewModel content = this.ContentWindow as WpViewModel;
        content.RequestWindowClose += new EventHandler(this.OnRequestCloseWindow);
        content.IsFinishedChanged += new WpViewModel.IsFinishedChangedHandler(this.OnContentIsFinishedChanged);
        content.IsApprovedChanged += new WpViewModel.IsApprovedChangedHandler(this.OnContentIsApprovedChanged);
        this.ContentMainWindow = content;
        this.MainWindow = (ViewModelBase) content;
      }
      // Runs whether or not the content is a WpViewModel, so bound views re-read the state after
      // every content change.
      this.NotifyIsFinishedAndApproved();
    }

    public void NotifyIsFinishedAndApproved()
    {
      // IsPageFinished is not raised here, so bindings to it are not refreshed by content events.
      this.NotifyPropertyChanged("IsMainPageApproved");
      this.NotifyPropertyChanged("IsMainPageFinished");
      this.NotifyPropertyChanged("IsPageApproved");
    }

    private void OnContentIsFinishedChanged(WpViewModel viewModel, bool value)
    {
      this.NotifyIsFinishedAndApproved();
    }

    private void OnContentIsApprovedChanged(WpViewModel viewModel, bool value)
    {
      this.NotifyIsFinishedAndApproved();
    }

    public string PrintName => this.ContentWindow == null ? (string) null : this.ContentWindow.GetType().Name;

    public override string GetUniquePrintName()
    {
      if (this.ContentWindow == null)
        return this.PrintName;
      // Makes the name differ between instances of one view model type. For example, PrintName
      // "FooViewModel" with hash 4711 gives "FooViewModel4711".
      int hashCode = this.ContentWindow.GetHashCode();
      return $"{this.PrintName}{hashCode}";
    }

    public override bool IsMainPageFinished
    {
      get
      {
        if (this.ContentWindow != null)
        {
          WpViewModel contentWindow = this.ContentWindow as WpViewModel;
          if (contentWindow != null)
            return contentWindow.IsFinished();
        }
        return false;
      }
    }

    public override bool IsMainPageApproved
    {
      get
      {
        if (this.ContentWindow != null)
        {
          WpViewModel contentWindow = this.ContentWindow as WpViewModel;
          if (contentWindow != null)
            return contentWindow.IsApproved();
        }
        return false;
      }
    }

    public override bool IsPageFinished
    {
      get
      {
        bool isPageFinished = false;
        if (this.ContentWindow != null)
        {
          if (this.ContentWindow as WpTabbedViewModel != null)
          {
            WpTabbedViewModel contentWindow = this.ContentWindow as WpTabbedViewModel;
            // For tabbed content, only the selected tab's state counts, so this expects
            // SelectedTab to be set.
            isPageFinished = contentWindow.SelectedTab.IsFinished();
          }
          else if (this.ContentWindow as WpViewModel != null)
            isPageFinished = (this.ContentWindow as WpViewModel).IsFinished();
        }
        return isPageFinished;
      }
    }

    public override bool IsPageApproved
    {
      get
      {
        bool isPageApproved = false;
        if (this.ContentWindow != null)
        {
          if (this.ContentWindow as WpTabbedViewModel != null)
          {
            WpTabbedViewModel contentWindow = this.ContentWindow as WpTabbedViewModel;
            isPageApproved = contentWindow.SelectedTab.IsApproved();
          }
          else if (this.ContentWindow as WpViewModel != null)
            isPageApproved = ((WpViewModel) this.ContentWindow).IsApproved();
        }
        return isPageApproved;
      }
    }

    public override bool IsPageDirty
    {
      get
      {
        // Dirty state comes only from IPersistentViewModel.IsDirty, and the setter below discards
        // assigned values.
        if (this.ContentWindow as IPersistentViewModel != null)
        {
          IPersistentViewModel contentWindow = this.ContentWindow as IPersistentViewModel;
          if (contentWindow.IsDirty)
            return true;
        }
        return false;
      }
      set
      {
      }
    }

    /// <summary>
    /// Sent as a routed command with this page as target, so whichever element up the tree handles
    /// CloseWpDocument performs the close.
    /// </summary>
    private void OnRequestCloseWindow(object sender, EventArgs args) => WpCommands.CloseWpDocument.Execute(null, this);

    public override void ClosePage()
    {
    }

    public override void LoadPage()
    {
    }

    public override void InitPage()
    {
    }

    public override void SavePage()
    {
      // Removing keyboard focus first lets bindings that update on lost focus, such as a TextBox's
      // default, push their pending value before the view model saves.
      Keyboard.ClearFocus();
      if (this.ContentWindow != null && this.ContentWindow as WpViewModel != null)
        (this.ContentWindow as WpViewModel).SavePage();
      // Both calls have empty bodies.
      this.StartAutoUpdater();
      StartLocalDbSync();
    }

    public DelegateCommand PrintPreviewCmd
    {
      get
      {
        if (this.printCommand == null)
          this.printCommand = new DelegateCommand(new Action(this.ExecutePrintPreview));
        return this.printCommand;
      }
    }

    public override void PrintPage()
    {
      // Rebuilds Pages so the base print works on the current tabs and content.
      this.PopulatePages();
      base.PrintPage();
    }

    public override void PrintPreview()
    {
      this.PopulatePages();
      base.PrintPreview();
    }

    public override void PrintDirectly(WpPrinter printer)
    {
      this.PopulatePages();
      base.PrintDirectly(printer);
    }

    private void PopulatePages()
    {
      if (this.ContentWindow as WpTabbedViewModel != null)
      {
        WpTabbedViewModel contentWindow = this.ContentWindow as WpTabbedViewModel;
        this.Pages.Clear();
        int tabIndex = 0;
        // Each item is cast to TabItem, and tab i is paired with Tabs[i]. Tabs must therefore hold
        // at least as many entries as the container, in the same order.
        foreach (TabItem tabItem in this.subPagesContainer.Items)
        {
          WpBasicPageWrapper container = this.CreateTabWrapper(this, tabIndex, tabItem);
          container.ContentWindow = (ViewModelBase) contentWindow.Tabs[tabIndex];
          tabItem.Content = (object) container;
          this.Pages.Add(container);
          tabIndex += 1;
          // Blocks until the dispatcher runs an empty operation at Normal priority. Work queued
          // ahead of it at that priority or higher runs before the next tab is wrapped.
          container.Dispatcher.Invoke((Action) (() => { }), DispatcherPriority.Normal);
        }
      }
      else
        this.PopulateWrapper();
    }

    protected virtual WpBasicPageWrapper CreateTabWrapper(WpBasicPageWrapper sender, int tabIndex,
      TabItem tabItem)
    {
      string message = "Cannot create sub-page wrapper - You must override the CreateTabWrapper function";
      // The sender's Name is appended directly after the message with no separator. A null sender
      // adds nothing.
      throw new InvalidOperationException(message + (sender == null ? string.Empty : sender.Name));
    }

    protected virtual void PopulateWrapper()
    {
      ViewModelBase contentWindow = this.ContentWindow;
      // Content that is not a WpViewModel leaves DataContext and the window properties untouched.
      if (contentWindow as WpViewModel == null)
        return;
      WpViewModel wpViewModel = contentWindow as WpViewModel;
      // A changed DataContext raises DataContextChanged, which re-subscribes this wrapper to the
      // content through UpdateContentWindow.
      this.DataContext = (object) wpViewModel;
      this.ContentMainWindow = wpViewModel;
      this.MainWindow = (ViewModelBase) wpViewModel;
      this.MainTitle = "";
    }

    /// <summary>
    /// Calls the base preview directly, so unlike the PrintPreview override it does not rebuild
    /// Pages first.
    /// </summary>
    private void ExecutePrintPreview() => base.PrintPreview();
  }
}
