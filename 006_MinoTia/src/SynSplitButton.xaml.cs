/*
 * Code-behind for a split button whose arrow shows the button's ContextMenu, filled from
 * MenuItemsSource, a collection owned by the button. OnArrowClick toggles the menu open or closed
 * below the button and then raises MenuItemsShowing, so subscribers run after every toggle, both
 * when opening and when closing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MinoTia
{
    public partial class SynSplitButton
    {
        private readonly System.Collections.ObjectModel.ObservableCollection<object> _menuItemsSource = new System.Collections.ObjectModel.ObservableCollection<object>();

        public SynSplitButton()
	    {
            this.InitializeComponent();
	    }

        public System.Collections.ObjectModel.ObservableCollection<object> MenuItemsSource => _menuItemsSource;

        public event System.EventHandler<System.EventArgs> MenuItemsShowing;

        public void OnMenuItemsShowing()
        {
            if (MenuItemsShowing != null)
            {
                this.MenuItemsShowing(this, new System.EventArgs());
            }
        }

        private void OnArrowClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var contextMenu = ContextMenuService.GetContextMenu(this);
            // Nothing happens when the collection is empty or no ContextMenu is attached, and
            // MenuItemsShowing is not raised.
            if (MenuItemsSource.Count > 0)
            {
                if (contextMenu != null)
                {
                    contextMenu.ItemsSource = MenuItemsSource;
                    contextMenu.IsOpen = !contextMenu.IsOpen;
                    contextMenu.PlacementTarget = this;
                    contextMenu.Placement = PlacementMode.Bottom;
                    this.OnMenuItemsShowing();
                }
            }
        }

    }
}
