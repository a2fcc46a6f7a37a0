using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;

namespace GarlaLio.Helpers.Menus
{
  /// <summary>
  /// Klasse für den Pfad eines Menüs
  /// </summary>
  public class MenuPath
  {
    #region public fields

    /// <summary>
    /// Property für die Kennzeichnung, ob ein <see cref="MenuItem"/> ein Teil 
    /// eines Menüpfades ist
    /// </summary>
    public static readonly DependencyProperty IsInMenuPathProperty =
        DependencyProperty.RegisterAttached("IsInMenuPath",
            typeof(bool),
            typeof(MenuPath),
            new FrameworkPropertyMetadata(false));
    #endregion
    #region private fields

    private Menu _parent;

    private List<object> _path;

    #endregion
    #region construction

    /// <summary>
    /// Initialisiert eine neue Instanz des
    /// <see cref="GarlaLio.Helpers.Menus.MenuPath"/> Klasse zu verwalten
    /// </summary>
    /// <param name="target">The target.</param>
    public MenuPath(MenuItem target)
    {
      // The path holds the DataContext of each item from the clicked item up to the top-level
      // item, so it can be matched against menu items later.
      _path = new List<object>();
      while (target != null)
      {
        _path.Add(target.DataContext);
        // Only the container that is a Menu is kept as parent; the walk ends when the container is
        // no longer a MenuItem.
        if (ItemsControl.ItemsControlFromItemContainer(target) is Menu)
        {
          _parent =
              ItemsControl.ItemsControlFromItemContainer(target) as Menu;
        }
        target = ItemsControl.ItemsControlFromItemContainer(target)
            as MenuItem;
      }
      // After reversing, index 0 is the top-level item's context and the last entry is the clicked
      // item's.
      _path.Reverse();
    }

    #endregion
    #region public methods

    /// <summary>
    /// Markiert das Menu als Menupfad
    /// </summary>
    public void Mark()
    {
      if ((_parent != null) && (_path != null))
      {
        // A single-entry path means a top-level item was clicked, so nothing is marked and the
        // earlier marks stay.
        if (_path.Count > 1)
        {
          var menuItemParent = _parent.Items.OfType<MenuItem>();
          // Clears the mark on every top-level item first, so only one item carries it afterwards.
          setMenuItemPath(menuItemParent, 1);
          MenuItem menuItem = menuItemParent.FirstOrDefault(
              item => compareContext(item.DataContext, _path[0]));
          if (menuItem != null)
          {
            menuItem.SetValue(IsInMenuPathProperty, true);
          }
        }
      }
    }

    /// <summary>
    /// The level argument is not read; only the top-level items passed in are cleared.
    /// </summary>
    private static void setMenuItemPath(IEnumerable<MenuItem> items, int level)
    {
      foreach (var item in items)
      {
        item.SetValue(IsInMenuPathProperty, false);
      }
    }

    /// <summary>
    /// Hebt die Markierung des Menupfads auf
    /// </summary>
    public static void UnMark(Menu menu)
    {
      if (menu != null)
      {
        setMenuItemPath(menu.Items.OfType<MenuItem>(), 0);
      }
    }

    #endregion
    #region private methods

    /// <summary>
    /// Returns false when the two contexts are not both WpDocument or both string, so
    /// menus with other data contexts are not matched by Mark.
    /// </summary>
    private bool compareContext(object dataContext, object pathContext)
    {
      if (dataContext is WpDocument)
      {
        if (pathContext is WpDocument)
        {
          return ((WpDocument)dataContext).Id == ((WpDocument)pathContext).Id;
        }
      }
      if (dataContext is string)
      {
        if (pathContext is string)
        {
          return Equals(dataContext, pathContext);
        }
      }
      return false;
    }

    #endregion
  }
}
