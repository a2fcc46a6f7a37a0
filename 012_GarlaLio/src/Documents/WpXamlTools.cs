using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Tab helpers of the main pages that host their sub-pages in tabs.
    /// </summary>
    public static class WpXamlTools
    {
        /// <summary>
        /// Whether the tab's page may be collapsed; a plain flag, false until a page sets it.
        /// </summary>
        public static readonly DependencyProperty IsCollapsibleProperty =
            DependencyProperty.RegisterAttached("IsCollapsible", typeof(bool), typeof(WpXamlTools), new PropertyMetadata(false));

        public static bool GetIsCollapsible(TabItem tab) => (bool)tab.GetValue(IsCollapsibleProperty);

        public static void SetIsCollapsible(TabItem tab, bool value) => tab.SetValue(IsCollapsibleProperty, value);

        /// <summary>
        /// Empties the tab when the page it holds is of the named class.
        /// </summary>
        public static void RemovePageFromControl(TabItem tab, string pageName)
        {
            var page = (tab.Tag ?? tab.Content) as WpBasicPage;
            if (page != null && page.GetType().Name == pageName)
            {
                tab.Tag = null;
                tab.Content = null;
            }
        }

        /// <summary>
        /// The program has no access by a company (client) of its own, so no checklist review is
        /// removed; returns whether one was.
        /// </summary>
        public static bool RemoveNormalChecklistPruefungenIfAccessedByCompany(WpBasicPage page) => false;

        /// <summary>
        /// Puts the control into the page's MainDockPanel unless it already has a parent.
        /// </summary>
        public static void AddToMainDockPanel(WpBasicPage page, FrameworkElement control)
        {
            if (control.Parent == null && page.FindName("MainDockPanel") is DockPanel panel)
            {
                panel.Children.Add(control);
            }
        }
    }
}
