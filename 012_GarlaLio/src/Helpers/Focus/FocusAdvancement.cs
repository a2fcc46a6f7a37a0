/*
 * Defines a bool attached property that makes an element move keyboard focus to the next element
 * when Enter is pressed. Setting it to true subscribes a static PreviewKeyDown handler, and
 * setting it to false unsubscribes it.
 */
using System.Windows;
using System.Windows.Input;

namespace GarlaLio.Helpers.Focus {
    public static class FocusAdvancement {
        public static readonly DependencyProperty AdvancesByEnterKeyProperty = DependencyProperty.RegisterAttached("AdvancesByEnterKey", typeof(bool), typeof(FocusAdvancement), new PropertyMetadata(OnAdvancesByEnterKeyPropertyChanged));

        public static bool GetAdvancesByEnterKey(DependencyObject obj) {
            return (bool)obj.GetValue(AdvancesByEnterKeyProperty);
        }

        public static void SetAdvancesByEnterKey(DependencyObject obj, bool value) {
            obj.SetValue(AdvancesByEnterKeyProperty, value);
        }

        /// <summary>
        /// Targets that are not UIElements, such as content elements, are silently ignored.
        /// </summary>
        private static void OnAdvancesByEnterKeyPropertyChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs e) {
            var uiElement = dependencyObject as UIElement;
            if (uiElement == null) return;
            // Each change only fires when the value really changes, so true does not subscribe the
            // handler twice.
            if ((bool)e.NewValue) {
                uiElement.PreviewKeyDown += UIElement_KeyDown;
            }
            else {
                uiElement.PreviewKeyDown -= UIElement_KeyDown;
            }
        }

        private static void UIElement_KeyDown(object sender, KeyEventArgs e) {
            // The key is left unhandled, so the Enter press still reaches the element and its
            // parents after focus moves.
            if (!e.Key.Equals(Key.Enter)) return;
            var focusedElement = sender as UIElement;
            if (focusedElement != null) {
                focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }


    }
}
