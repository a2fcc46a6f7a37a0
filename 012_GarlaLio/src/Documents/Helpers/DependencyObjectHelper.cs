using System.Windows;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Releases what a page's elements hold on to when the page is disposed.
    /// </summary>
    public static class DependencyObjectHelper
    {
        /// <summary>
        /// Clears the element's local data context, so the bound data no longer reaches it.
        /// </summary>
        public static void CleanUpDataContext(DependencyObject element)
        {
            element.ClearValue(FrameworkElement.DataContextProperty);
        }
    }
}
