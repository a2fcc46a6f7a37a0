using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using WpSoft.Properties;

namespace GarlaLio.Windows.ChangesWindow
{
    public partial class WpBasicPageChanges
    {
        public ChangesCommentViewModel ChangesViewModel { get; private set; }
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public WpBasicPageChanges()
        {
        }

        /// <summary>
        /// Dictionary of DataContext and List of ChangesViewModels   (log of changes)
        /// </summary>
        private static Dictionary<ChangesCommentViewModel, List<ChangesCommentViewModel>>
            changeLog = new Dictionary<ChangesCommentViewModel, List<ChangesCommentViewModel>>();

        /// <summary>
        /// Check if tracking changes
        /// </summary>
        /// <param name="page"></param>
        public bool IsChangeTrackingActive(WpBasicPage page)
        {
            // Every condition must hold; a null page gives false before any other check runs.
            return page!=null && UserSettings.Default.TrackChanges && 
                    WizardWindow.IsWizardPageRegularPage(page) &&
                   !WizardWindow.IsWizardPageEmptyMissing(page) &&
                   !WizardWindow.IsOpeningCategory(page) 
                   && WizardWindow.IsWizardPage(page)                                        // main wizard pages :Tab1, Tab2 ...
                   && (WizardWindow.gWizardCategory.WpBasicPage==null 
                        || !WizardWindow.gWizardCategory.WpBasicPage.Pages.Contains(page))  // if not in opening category dialog
                   && !OptionsWindow.mOptionsPageOpen 
                   && !WizardWindow.gWizardCategory.IsWizardClosing();                      // wizard is not closing after click on close button
        }

        /// <summary>
        /// Init ChangesCommentWindow for the page
        /// </summary>
        /// <param name="page"></param>
        public void Init(WpBasicPage page)
        {
            try
            {
                Track(page);
                // When tracking is inactive, ChangesViewModel keeps its earlier value, which may
                // be null.
                if (IsChangeTrackingActive(page))
                { 
                    // set DataContext for WPF Window with ChangesCommentViewModel
                    ChangesViewModel = new ChangesCommentViewModel(page);       
                }
            }
            catch (Exception e)
            {
                log.Warn(e);
            }
        }

        /// <summary>
        /// Save changes via a comment window if tracking changes active. 
        /// </summary>
        public bool SaveChanges()
        {
            // Defaults to accepted, so the save goes on when tracking is off, nothing changed, or
            // the dialog throws.
            bool isAcepted = true;
            try
            {
                if (ChangesViewModel != null && ChangesViewModel.WpBasicPage != null)
                {
                    if (WizardWindow.IsWizardPageRegularPage(ChangesViewModel.WpBasicPage)
                        && BasicViewModel.AreChanges(ChangesViewModel.WpBasicPage))
                    {
                        // The override cursor is saved and restored in the finally block so the
                        // dialog shows an arrow even while a wait cursor is active.
                        Cursor cur = Mouse.OverrideCursor;
                        Mouse.SetCursor(Cursors.Arrow);
                        try
                        {
                            ChangesCommentWindow comment =
                                new ChangesCommentWindow(ChangesViewModel);
                            ChangesViewModel.CommentWindow = comment;
                            comment.ShowDialog();
                            isAcepted = ChangesViewModel.ChangesAccepted;
                        }
                        finally
                        {
                            Mouse.SetCursor(cur);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Warn(e);
            }
            return isAcepted;
        }

        //Load other pages in a thread, after some milliseconds delay. 
        //for eqample we want first to load page 1, for the user to see the content as fast as possible.
        public void InitSubpagesThreaded(WpBasicPage mainPage, int pages, int maxMilisecTimeOut)
        {
            if (IsChangeTrackingActive(mainPage))
            {
                // This is a deadline, not a start time; after it passes, tracking covers only the
                // subpages created by then.
                DateTime startTime = DateTime.Now.AddMilliseconds(maxMilisecTimeOut);
                var action = new Action(() =>
                    {
                        // Waits until the expected number of subpages exist or the deadline
                        // passes, pumping the dispatcher so the pages can still be created
                        // meanwhile.
                        while (DateTime.Now.CompareTo(startTime) < 0 && mainPage.Pages.Count < pages)
                        {
                            DispatcherHelper.DoEvents(100);
                        }
                        // Starts at 1 because the first subpage is the one already shown and
                        // initialised.
                        for (int i = 1; i < mainPage.Pages.Count; i++)
                        {
                            WpBasicPage page = mainPage.Pages[i];
                            if (!WizardWindow.IsPageForChanges(page))
                            {
                                // Raising Loaded by hand makes a page that has not been loaded yet
                                // build its content, so changes on it can be tracked.
                                page.RaiseEvent(new RoutedEventArgs(FrameworkElement.LoadedEvent));
                            }
                            page.PageChanges.Init(page);
                        }
                    });
                // The new thread only queues the work at Background priority, so it runs on the UI
                // thread after the first page has rendered.
                ThreadStart starter = () => { mainPage.Dispatcher.Invoke(DispatcherPriority.Background, action); };
                new Thread(starter).Start();
            }
        }
    }
}

namespace GarlaLio.Windows.ChangesWindow
{
    /// <summary>
    /// The page a WpBasicPageChanges watches: Init/Add remember it and its stored values
    /// (fields.documentValues); IsDirty tells whether the page holds unsaved changes.
    /// </summary>
    public partial class WpBasicPageChanges
    {
        public class PageFields
        {
            public List<WpDocumentValue> documentValues = new List<WpDocumentValue>();
        }

        public readonly PageFields fields = new PageFields();

        private WpBasicPage trackedPage;

        private void Track(WpBasicPage page)
        {
            trackedPage = page;
            fields.documentValues = page?.WpDocument?.WpDocumentValues ?? new List<WpDocumentValue>();
        }

        public bool IsDirty()
        {
            return trackedPage != null && BasicViewModel.AreChanges(trackedPage);
        }

        /// <summary>Starts tracking for a main page and (threaded) for its sub-pages.</summary>
        public void Add(WpBasicPage mainPage, int pages, int maxMilisecTimeOut)
        {
            Init(mainPage);
            InitSubpagesThreaded(mainPage, pages, maxMilisecTimeOut);
        }

        public void Remove(WpBasicPage page)
        {
            if (trackedPage == page)
            {
                trackedPage = null;
                fields.documentValues = new List<WpDocumentValue>();
                ChangesViewModel = null;
            }
        }
    }
}

namespace GarlaLio.Windows.ChangesWindow
{
    /// <summary>
    /// The page questions of change tracking. Pages open as a main page whose sub-pages are its
    /// tabs (the "wizard" pages Tab1, Tab2 ...); there is no separate category dialog and no
    /// closing wizard, so gWizardCategory holds no page and never closes.
    /// </summary>
    public static class WizardWindow
    {
        public class WizardCategory
        {
            public WpBasicPage WpBasicPage { get; set; }

            public bool IsWizardClosing() => false;
        }

        public static readonly WizardCategory gWizardCategory = new WizardCategory();

        /// <summary>A page of a stored document (not a report or preset page).</summary>
        public static bool IsWizardPageRegularPage(WpBasicPage page) => page.WpDocument != null;

        /// <summary>A page whose document definition is missing.</summary>
        public static bool IsWizardPageEmptyMissing(WpBasicPage page) => page.WpDefaultDocument == null;

        public static bool IsOpeningCategory(WpBasicPage page) => gWizardCategory.WpBasicPage == page;

        /// <summary>A main page or one of its tab pages.</summary>
        public static bool IsWizardPage(WpBasicPage page) => page.ParentPage == null || page.ParentPage.Pages.Contains(page);

        /// <summary>The page has built its content already.</summary>
        public static bool IsPageForChanges(WpBasicPage page) => page.IsLoaded;
    }

    public static class OptionsWindow
    {
        /// <summary>True while an options page is open; its changes are not tracked.</summary>
        public static bool mOptionsPageOpen;
    }

    public static class BasicViewModel
    {
        public static bool AreChanges(WpBasicPage page) => page.IsPageDirty;
    }

    public static class DispatcherHelper
    {
        /// <summary>Processes pending dispatcher work for the given time.</summary>
        public static void DoEvents(int milliseconds)
        {
            var frame = new DispatcherFrame();
            var timer = new DispatcherTimer(TimeSpan.FromMilliseconds(milliseconds), DispatcherPriority.Background,
                (s, e) => frame.Continue = false, Dispatcher.CurrentDispatcher);
            timer.Start();
            Dispatcher.PushFrame(frame);
            timer.Stop();
        }
    }
}
