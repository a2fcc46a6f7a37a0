/*
 * Lets a page's XAML name the view it shows: setting ActualPage on a Page makes the value that
 * page's Content, through the change callback.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio
{
    /// <summary>
    /// The view a wrapper page shows, set in its XAML as PageWrapperHelper.ActualPage: it becomes
    /// the page's content.
    /// </summary>
    public static class PageWrapperHelper
    {
        public static readonly DependencyProperty ActualPageProperty = DependencyProperty.RegisterAttached(
            "ActualPage", typeof(object), typeof(PageWrapperHelper), new PropertyMetadata(null, OnActualPageChanged));

        public static object GetActualPage(DependencyObject element)
        {
            return element.GetValue(ActualPageProperty);
        }

        public static void SetActualPage(DependencyObject element, object value)
        {
            element.SetValue(ActualPageProperty, value);
        }

        private static void OnActualPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // On any element other than a Page, the value is only stored and shown nowhere;
            // setting null clears the page's content.
            if (d is Page page)
            {
                page.Content = e.NewValue;
            }
        }
    }
}
