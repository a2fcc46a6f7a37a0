/*
 * Turns input on any `UIElement` into `ICommand` calls through three attached properties: F2 on
 * `KeyDown`, a double left click on `PreviewMouseLeftButtonDown`, and any left-button release on
 * `PreviewMouseLeftButtonUp`. Each property change subscribes a new lambda that captures the
 * command value set at that moment, not the property. Each command runs with a null parameter
 * after `CanExecute(null)` succeeds.
 */
using System.Windows;
using System.Windows.Input;

namespace GarlaLio.AccountingImport.View.Behaviors {
    /// <summary>
    /// Command-ish behavior for mouse events and double clicks
    /// </summary>
    public static class UIElementBehaviors {

        #region F2KeyPressed

        public static readonly DependencyProperty F2KeyPressedProperty =
            DependencyProperty.RegisterAttached(
                "F2KeyPressed",
                typeof(ICommand),
                typeof(UIElementBehaviors),
                new UIPropertyMetadata(null, F2KeyPressedChanged)
                );

        public static void SetF2KeyPressed(UIElement target, ICommand value) {
            target.SetValue(F2KeyPressedProperty, value);
        }

        public static ICommand GetF2KeyPressed(UIElement target) {
            return (ICommand) target.GetValue(F2KeyPressedProperty);
        }

        /// <summary>
        /// The `as` cast makes non-`UIElement` targets a silent no-op; a non-`ICommand` value would
        /// fail at the explicit cast.
        /// </summary>
        public static void F2KeyPressedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var element = d as UIElement;
            if (element != null) {
                OnF2KeyPressedChanged(element, (ICommand) e.NewValue);
            }
        }

        /// <summary>
        /// The captured `value` is fixed here. Setting the property to null adds a handler that
        /// never executes anything.
        /// </summary>
        static void OnF2KeyPressedChanged(UIElement uiElement, ICommand value) {
            KeyEventHandler OnKeyDown = (object sender, KeyEventArgs e) => {
                if (e.Key == Key.F2 && value != null && value.CanExecute(null)) {
                    value.Execute(null);
                }
            };

            uiElement.KeyDown += OnKeyDown;
        }

        #endregion

        #region MouseDown

        public static readonly DependencyProperty MouseDownProperty =
            DependencyProperty.RegisterAttached(
                "MouseDown",
                typeof(ICommand),
                typeof(UIElementBehaviors),
                new UIPropertyMetadata(null, MouseDownChanged)
                );

        public static void SetMouseDown(UIElement target, ICommand value) {
            target.SetValue(MouseDownProperty, value);
        }

        public static ICommand GetMouseDown(UIElement target) {
            return (ICommand) target.GetValue(MouseDownProperty);
        }

        public static void MouseDownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var element = d as UIElement;
            if (element != null) {
                OnMouseDownChanged(element, (ICommand) e.NewValue);
            }
        }

        static void OnMouseDownChanged(UIElement uiElement, ICommand value) {
            MouseButtonEventHandler MouseDown = (object sender, MouseButtonEventArgs e) => {
                // Only the second press of a double click runs the command; a single press has a
                // `ClickCount` of 1 and a third press has 3.
                if (value != null && value.CanExecute(null) && (e.ClickCount == 2)) {
                    value.Execute(null);
                }
            };

            // Passing true makes the handler run even when an element below has already marked the
            // event handled. Because it is a tunnelling preview event, this element sees it before
            // its children.
            uiElement.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, MouseDown, true);
        }

        #endregion

        #region MouseUp

        public static readonly DependencyProperty MouseUpProperty =
            DependencyProperty.RegisterAttached(
                "MouseUp",
                typeof(ICommand),
                typeof(UIElementBehaviors),
                new UIPropertyMetadata(null, MouseUpChanged)
                );

        public static void SetMouseUp(UIElement target, ICommand value) {
            target.SetValue(MouseUpProperty, value);
        }

        public static ICommand GetMouseUp(UIElement target) {
            return (ICommand) target.GetValue(MouseUpProperty);
        }

        public static void MouseUpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var element = d as UIElement;
            if (element != null) {
                OnMouseUpChanged(element, (ICommand) e.NewValue);
            }
        }

        static void OnMouseUpChanged(UIElement uiElement, ICommand value) {
            // Unlike the mouse-down case, there is no click-count test, so every left-button
            // release runs the command.
            MouseButtonEventHandler MouseUp = (object sender, MouseButtonEventArgs e) => {
                if (value != null && value.CanExecute(null)) {
                    value.Execute(null);
                }
            };

            // Added without `handledEventsToo`, so a release already marked handled by an
            // ancestor's preview handler does not reach this one.
            uiElement.PreviewMouseLeftButtonUp += MouseUp;
        }

        #endregion

    }
}
