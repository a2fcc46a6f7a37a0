/*
 * Attached properties for tree-like views. `DelKeyPressed` runs an `ICommand` when Delete is
 * pressed on an element. `SelectedItemManager` copies a `TreeView`'s selected item into an
 * `ITreeViewSelectedItemManager` whenever the selection changes. Commands run with a null
 * parameter and only when `CanExecute(null)` allows it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.AccountingImport.View.Behaviors {
    public static class TreeViewBehaviors {
        public static readonly DependencyProperty DelKeyPressedProperty =
            DependencyProperty.RegisterAttached(
                "DelKeyPressed",
                typeof(ICommand),
                typeof(TreeViewBehaviors),
                new UIPropertyMetadata(null, DelKeyPressedChanged)
                );

        public static void SetDelKeyPressed(UIElement target, ICommand value) {
            target.SetValue(DelKeyPressedProperty, value);
        }

        public static ICommand GetDelKeyPressed(UIElement target) {
            return (ICommand) target.GetValue(DelKeyPressedProperty);
        }

        /// <summary>
        /// The handler is a static method, so `-=` removes it reliably before it is re-added. This
        /// keeps at most one subscription per element, and setting null leaves it detached.
        /// </summary>
        public static void DelKeyPressedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var element = (UIElement) d;
            element.KeyDown -= OnDelKeyDown;
            if (e.NewValue is ICommand command) {
                OnDelKeyPressedChanged(element, command);
            }
        }

        static void OnDelKeyPressedChanged(UIElement element, ICommand command) {
            element.KeyDown += OnDelKeyDown;
        }

        /// <summary>
        /// The command is read from the property at key time, so it is always the current value.
        /// `KeyDown` bubbles, so Delete pressed in a descendant also reaches this handler unless
        /// marked handled.
        /// </summary>
        private static void OnDelKeyDown(object sender, KeyEventArgs e) {
            var command = GetDelKeyPressed((UIElement) sender);
            if (e.Key == Key.Delete && command != null && command.CanExecute(null)) {
                command.Execute(null);
            }
        }


        // Using a DependencyProperty as the backing store for SelectedItemManager.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedItemManagerProperty =
            DependencyProperty.RegisterAttached(
                "SelectedItemManager",
                typeof(ITreeViewSelectedItemManager),
                typeof(TreeViewBehaviors),
                new UIPropertyMetadata(null, SelectedItemManagerChanged)
                );

        public static void SetSelectedItemManager(TreeView target, ITreeViewSelectedItemManager value) {
            target.SetValue(SelectedItemManagerProperty, value);
        }

        public static ITreeViewSelectedItemManager GetSelectedItemManager(TreeView target) {
            return (ITreeViewSelectedItemManager) target.GetValue(SelectedItemManagerProperty);
        }

        /// <summary>
        /// The cast throws for targets that are not a `TreeView`; a null or wrong-typed value
        /// attaches nothing.
        /// </summary>
        public static void SelectedItemManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            TreeView treeView = (TreeView) d;
            if (e.NewValue is ITreeViewSelectedItemManager manager) {
                OnSelectedItemManagerChanged(treeView, manager);
            }
        }

        /// <summary>
        /// The lambda captures this manager and overwrites its `TreeViewSelectedItem` on every
        /// selection change, including a change to null.
        /// </summary>
        private static void OnSelectedItemManagerChanged(TreeView treeView, ITreeViewSelectedItemManager manager) {
            treeView.SelectedItemChanged += (sender, e) => {
                manager.TreeViewSelectedItem = treeView.SelectedItem;
            };
        }
    }
}
