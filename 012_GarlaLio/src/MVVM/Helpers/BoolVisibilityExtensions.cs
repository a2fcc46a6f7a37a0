using System.Windows;

namespace GarlaLio
{
    /// <summary>
    /// Shows an element for true and collapses it for false, as the pages' answer groups expect.
    /// </summary>
    public static class BoolVisibilityExtensions
    {
        public static Visibility ToVisibility(this bool visible)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
