using System.Windows;

namespace MinoTia.Moveable
{
    public partial class MoveableRegion
    {
        /// <summary>
        /// Title a user-defined row of the region asks for when it is added; set on the row.
        /// </summary>
        public static readonly DependencyProperty OnDemandTitleProperty = DependencyProperty.RegisterAttached(
            "OnDemandTitle", typeof(string), typeof(MoveableRegion), new PropertyMetadata(null));

        public static string GetOnDemandTitle(DependencyObject element)
        {
            return (string)element.GetValue(OnDemandTitleProperty);
        }

        public static void SetOnDemandTitle(DependencyObject element, string value)
        {
            element.SetValue(OnDemandTitleProperty, value);
        }
    }
}
