using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MinoTia
{
    /// <summary>
    /// Walks the logical and visual trees of WPF elements.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// All logical descendants of the given type, parents before their children; the start
        /// object itself is not included.
        /// </summary>
        public static IEnumerable<T> FindLogicalChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                yield break;

            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                var typedChild = child as T;
                if (typedChild != null)
                    yield return typedChild;

                foreach (var descendant in FindLogicalChildren<T>(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// All visual descendants of the given type; where an element has no visual children yet
        /// (not rendered), its logical children are searched instead.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                yield break;

            IEnumerable<DependencyObject> children;
            var count = parent is Visual || parent is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            if (count > 0)
                children = Enumerable.Range(0, count).Select(i => VisualTreeHelper.GetChild(parent, i));
            else
                children = LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>();

            foreach (var child in children)
            {
                var typedChild = child as T;
                if (typedChild != null)
                    yield return typedChild;

                foreach (var descendant in FindChildren<T>(child))
                    yield return descendant;
            }
        }

        /// <summary>
        /// The parent of an element: the logical parent where there is one, else the visual one.
        /// Content elements (text elements in documents) give their content parent.
        /// </summary>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null)
                return null;

            var contentElement = child as ContentElement;
            if (contentElement != null)
            {
                var parent = ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;

                var frameworkContentElement = contentElement as FrameworkContentElement;
                return frameworkContentElement != null ? frameworkContentElement.Parent : null;
            }

            var frameworkElement = child as FrameworkElement;
            if (frameworkElement != null && frameworkElement.Parent != null)
                return frameworkElement.Parent;

            return child is Visual || child is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(child) : null;
        }

        /// <summary>
        /// The nearest ancestor of the given type, or null.
        /// </summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = GetParentObject(child);
            while (parent != null)
            {
                var typedParent = parent as T;
                if (typedParent != null)
                    return typedParent;
                parent = GetParentObject(parent);
            }
            return null;
        }

        /// <summary>
        /// Sets the visibility of an element.
        /// </summary>
        public static void SetVisibility(this UIElement element, Visibility visibility)
        {
            if (element != null)
                element.Visibility = visibility;
        }

        /// <summary>
        /// Shows the value in the logical descendant of that name: as text in a TextBlock or
        /// TextBox, as content in a ContentControl.
        /// </summary>
        public static void SetChildValue(DependencyObject parent, string childName, object value)
        {
            var child = FindLogicalChildren<FrameworkElement>(parent).FirstOrDefault(c => c.Name == childName);
            var text = value == null ? string.Empty : value.ToString();

            if (child is TextBlock)
                ((TextBlock)child).Text = text;
            else if (child is TextBox)
                ((TextBox)child).Text = text;
            else if (child is ContentControl)
                ((ContentControl)child).Content = value;
        }
    }
}
