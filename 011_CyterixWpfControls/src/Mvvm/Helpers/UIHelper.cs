using System.Windows;
using System.Windows.Media;

namespace Cyterix.Wpf.Mvvm.Helpers
{
    public static class UIHelper
    {
        /// <summary>
        /// Walks up the visual tree from the child's parent and returns the first element of type
        /// T, or null when there is none. The child itself is not considered.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as T;
        }
    }
}
