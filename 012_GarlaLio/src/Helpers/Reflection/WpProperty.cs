using System.Windows;

namespace GarlaLio.Helpers.Reflection
{
    /// <summary>
    /// Attached properties a page carries for the document tab WpPageLoader.CreateTab opens it in:
    /// the tab's title and its tooltip.
    /// </summary>
    public static class WpProperty
    {
        public static readonly DependencyProperty DocumentTitleProperty = DependencyProperty.RegisterAttached(
            "DocumentTitle", typeof(string), typeof(WpProperty), new PropertyMetadata(null));

        public static readonly DependencyProperty TooltipProperty = DependencyProperty.RegisterAttached(
            "Tooltip", typeof(string), typeof(WpProperty), new PropertyMetadata(null));
    }
}
