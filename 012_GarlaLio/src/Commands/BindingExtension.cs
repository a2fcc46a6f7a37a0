/*
 * Binds a command to an element's preview left mouse press through two attached properties.
 * Setting the command on a UIElement subscribes one shared static handler to its
 * PreviewMouseLeftButtonDown, and clearing the command unsubscribes it. On each press the handler
 * reads the element's current command and parameter, wraps the mouse event args with that
 * parameter, and runs the command only if CanExecute allows it. The parameter property has no
 * change callback, so it can be set before or after the command.
 */
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Commands
{
    public static class BindingExtension
    {
        /// <summary>
        /// Read on every press rather than cached, so a changed parameter takes effect on the next
        /// click.
        /// </summary>
        public static readonly DependencyProperty PreviewMouseLeftButtonDownCommandParameterProperty =
           DependencyProperty.RegisterAttached(
               "PreviewMouseLeftButtonDownCommandParameter",
               typeof(object),
               typeof(BindingExtension));


        public static readonly DependencyProperty PreviewMouseLeftButtonDownCommandProperty =
            DependencyProperty.RegisterAttached(
                "PreviewMouseLeftButtonDownCommand",
                typeof(ICommand),
                typeof(BindingExtension),
                new UIPropertyMetadata(null, cb_PropertyChaged));

        public static object GetPreviewMouseLeftButtonDownCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(PreviewMouseLeftButtonDownCommandParameterProperty);
        }

        public static void SetPreviewMouseLeftButtonDownCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(PreviewMouseLeftButtonDownCommandParameterProperty, value);
        }

        public static ICommand GetPreviewMouseLeftButtonDownCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(PreviewMouseLeftButtonDownCommandProperty);
        }

        public static void SetPreviewMouseLeftButtonDownCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(PreviewMouseLeftButtonDownCommandProperty, value);
        }


        private static void cb_PropertyChaged(DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            var element = obj as UIElement;
            if (element != null)
            {
                // When one command replaces another, both values are non-null, so the handler is
                // removed before it is added again, leaving one subscription. Setting the command
                // to null only removes it.
                if (e.OldValue != null)
                {
                    element.PreviewMouseLeftButtonDown -= element_PreviewMouseLeftButtonDown;
                }

                if (e.NewValue != null)
                {
                    element.PreviewMouseLeftButtonDown += element_PreviewMouseLeftButtonDown;
                }
            }
        }

        static void element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as UIElement;
            if (element != null)
            {
                var command = GetPreviewMouseLeftButtonDownCommand(element);
                // Both CanExecute and Execute receive this wrapper, not the bare parameter, and
                // can mark the mouse event handled through it.
                var eventArgs = new BindingExtensionCommandParameter(e, GetPreviewMouseLeftButtonDownCommandParameter(element));

                if (command != null && command.CanExecute(eventArgs))
                {
                    command.Execute(eventArgs);
                }
            }
        }
    }
}
