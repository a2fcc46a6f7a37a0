using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Helpers for main pages that wait for the pages of their tabs.
    /// </summary>
    public static class DocumentTools
    {
        /// <summary>
        /// Runs the action later on the page's dispatcher.
        /// </summary>
        public static void BeginInvoke(WpBasicPage page, Action action)
        {
            page.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// The page the tab holds, or null while it is not created yet. Tab pages are created
        /// through the dispatcher (CreatePageForTabsheet), so pending dispatcher work runs first.
        /// </summary>
        public static WpBasicPage GetPageInControl(WpBasicPage page, TabItem tab)
        {
            page.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
            return page.GetPageOfTabItem(tab);
        }
    }
}
