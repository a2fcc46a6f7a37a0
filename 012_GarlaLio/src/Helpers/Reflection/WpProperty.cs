using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Helpers.Reflection
{
    /// <summary>
    /// Properties a page carries for the document tab WpPageLoader.CreateTab opens it in: the
    /// tab's title is the page's own Title (the name WpMessages gives a page too), the tooltip an
    /// attached property.
    /// </summary>
    public static class WpProperty
    {
        public static readonly DependencyProperty DocumentTitleProperty = Page.TitleProperty;

        public static readonly DependencyProperty TooltipProperty = DependencyProperty.RegisterAttached(
            "Tooltip", typeof(string), typeof(WpProperty), new PropertyMetadata(null));
    }
}
