/*
 * Lets XAML bind an ICommand to three input gestures on any UIElement: releasing F2, pressing the
 * left mouse button, and releasing any mouse button. Setting one of the attached properties
 * triggers its change callback, which adds an event handler that captures the new command value.
 * The handler checks CanExecute before calling Execute. Only the mouse-down path passes a command
 * parameter; the others pass null.
 */
using System.Windows;
using System.Windows.Input;

namespace GarlaLio.Accounting.Helpers.Behaviors
{
    public static class UIElementBehaviors
    {
        /// <summary>
        /// Attached command run when F2 is released; the change callback, not the Get accessor,
        /// decides what the handler executes.
        /// </summary>
        public static readonly DependencyProperty F2KeyPressedProperty =
            DependencyProperty.RegisterAttached(nameof(F2KeyPressedProperty),
                typeof(ICommand),
                typeof(UIElementBehaviors),
                new PropertyMetadata(F2KeyPressedChanged));

        public static readonly DependencyProperty MouseDownProperty =
            DependencyProperty.RegisterAttached(nameof(MouseDownProperty),
                typeof(ICommand),
                typeof(UIElementBehaviors),
                new PropertyMetadata(MouseDownChanged));

        public static readonly DependencyProperty MouseUpProperty =
            DependencyProperty.RegisterAttached(nameof(MouseUpProperty),
                typeof(ICommand),
                typeof(UIElementBehaviors),
                new PropertyMetadata(MouseUpChanged));



        public static void SetF2KeyPressed(UIElement target, ICommand value)
        {
            target.SetValue(F2KeyPressedProperty, value);
        }

        public static ICommand GetF2KeyPressed(UIElement target)
        {
            return (ICommand)target.GetValue(F2KeyPressedProperty);
        }

        /// <summary>
        /// Runs on every value change and adds a handler each time; targets that are not UIElement
        /// are ignored.
        /// </summary>
        public static void F2KeyPressedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
                AddF2KeyPressedHandler(element, (ICommand)e.NewValue);
        }

        static void AddF2KeyPressedHandler(UIElement d, ICommand e)
        {
            // The lambda captures the command passed in, so a null value gives a handler that does
            // nothing.
            KeyEventHandler handler = (sender, args)=> {
                if (args.Key == Key.F2)
                {
                    if (e != null && e.CanExecute(null))
                    {
                        e.Execute(null);
                    }
                }
            };

            // KeyUp bubbles, so releasing F2 while a child element has focus also reaches this
            // handler.
            d.KeyUp += handler;
        }


        public static void SetMouseDown(UIElement target, ICommand value)
        {
            target.SetValue(MouseDownProperty, value);
        }

        public static ICommand GetMouseDown(UIElement target)
        {
            return (ICommand)target.GetValue(MouseDownProperty);
        }

        public static void MouseDownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
                AddMouseDownHandler(element, (ICommand)e.NewValue);
        }

        static void AddMouseDownHandler(UIElement d, ICommand e)
        {
            MouseButtonEventHandler handler = (sender, args) =>
            {
                object commandParameter = null;
                // Sender is the element the handler was added to, so a command source such as a
                // Button supplies its own CommandParameter.
                if (sender is ICommandSource commandSource)
                    commandParameter = commandSource.CommandParameter;

                if (e != null && e.CanExecute(commandParameter) && args.ChangedButton == MouseButton.Left)
                {
                    e.Execute(commandParameter);
                }
            };

            // Passing true runs the handler even after another handler has marked the event
            // handled, and the preview event fires before the element's own mouse-down handlers.
            d.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, handler, true);
        }



        public static void SetMouseUp(UIElement target, ICommand value)
        {
            target.SetValue(MouseUpProperty, value);
        }

        public static ICommand GetMouseUp(UIElement target)
        {
            return (ICommand)target.GetValue(MouseUpProperty);
        }

        public static void MouseUpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
                AddMouseUpHandler(element, (ICommand)e.NewValue);
        }

        static void AddMouseUpHandler(UIElement d, ICommand e)
        {
            MouseButtonEventHandler handler = (sender, args) =>
            {
                // No button check here, so releasing any mouse button runs the command with a null
                // parameter.
                if (e != null && e.CanExecute(null))
                {
                    e.Execute(null);
                }
            };

            d.MouseUp += handler;
        }


    }
}
