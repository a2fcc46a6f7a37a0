using System.Windows;
using System.Windows.Input;

using System.Windows.Interactivity;

namespace GarlaLio.Behaviors
{
    /// <summary>
    /// A custom behavior that does not handle the mouse wheel itself but passes it on to the parent elements
    /// </summary>
    public sealed class IgnoreMouseWheelBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Sets up the link between the element and its methods
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // The tunnelling preview stage runs before the element's own wheel handling.
            AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
        }

        /// <summary>
        /// Removes the link between the element and its methods
        /// </summary>
        protected override void OnDetaching()
        {
            // Unsubscribe before base.OnDetaching, while AssociatedObject is still set.
            AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
            base.OnDetaching();
        }

        private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview handled stops the element from scrolling itself; a new
            // MouseWheel event raised on the element then bubbles up to the parents.
            e.Handled = true;
            var previewEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            previewEvent.RoutedEvent = UIElement.MouseWheelEvent;
            AssociatedObject.RaiseEvent(previewEvent);
        }
    }
}
