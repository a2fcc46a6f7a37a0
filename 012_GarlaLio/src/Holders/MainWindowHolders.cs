using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GarlaLio;
using GarlaLio.Helpers.Menus;

namespace Holders
{
    /// <summary>
    /// Opening pages and global documents needs a valid licence (the test the window's other commands use).
    /// </summary>
    internal sealed class GlobalAccessCheck
    {
        internal static bool IsAvailable() { return WpSingleton.IsLicenseOk; }
    }

    /// <summary>
    /// The menu path of a page (WpBasicPage.PathToPage, see PagePathReader/PagePathSetter in MainWindow.DelegateCache.cs):
    /// made from the menu item that opened the page, marked in the main menu when the page becomes active,
    /// unmarked when the page has none.
    /// </summary>
    internal sealed class MenuPathFactory
    {
        internal static MenuPath Create(MenuItem menuItem) { return new MenuPath(menuItem); }
    }

    internal sealed class MenuPathMarker
    {
        internal static void Mark(MenuPath path) { path.Mark(); }
    }

    /// <summary>
    /// Releasing a menu entry before its menu is cleared (MainWindow.AddDocumentMenuItems/RebuildMenus):
    /// bindings, icon, command, tag and command bindings are let go. The static fields are the null
    /// values the calls pass.
    /// </summary>
    internal sealed class MenuItemBindingsClearer
    {
        internal static void ClearAllBindings(MenuItem menuItem) { BindingOperations.ClearAllBindings(menuItem); }
    }

    internal sealed class MenuItemIconSetter
    {
        internal static void SetIcon(MenuItem menuItem, object icon) { menuItem.Icon = icon; }
    }

    internal sealed class NullMenuIcon
    {
        internal static readonly object Icon;
    }

    internal sealed class NullMenuCommand
    {
        internal static readonly ICommand Command;
    }

    internal sealed class MenuItemTagSetter
    {
        internal static void SetTag(MenuItem menuItem, object tag) { menuItem.Tag = tag; }
    }

    internal sealed class CommandBindingsReader
    {
        internal static CommandBindingCollection GetCommandBindings(MenuItem menuItem) { return menuItem.CommandBindings; }
    }

    internal sealed class CommandBindingsClearer
    {
        internal static void Clear(CommandBindingCollection commandBindings) { commandBindings.Clear(); }
    }

    internal sealed class NullMenuItem
    {
        internal static readonly MenuItem Item;
    }

    /// <summary>
    /// The header the insert menu gets when it is rebuilt; nothing sets it.
    /// </summary>
    internal sealed class InsertMenuHeader
    {
        internal static object Header { get; set; }

        internal static object GetHeader() { return Header; }
    }

    /// <summary>
    /// Whether the fast-print menu is rebuilt from its template folder; nothing sets it.
    /// </summary>
    internal sealed class FastPrintMenuSwitch
    {
        internal static bool IsFastPrintEnabled { get; set; }

        internal static bool IsOn() { return IsFastPrintEnabled; }
    }

    /// <summary>
    /// Group mode is on (WpSingleton.IsKonzernModusActive).
    /// </summary>
    internal sealed class GroupModeActiveCheck
    {
        internal static bool IsKonzernModusActive(WpSingleton context) { return context.IsKonzernModusActive; }
    }

    /// <summary>
    /// The text a template menu entry is found by (its header, the folder name).
    /// </summary>
    internal sealed class MenuItemHeaderReader
    {
        internal static object GetHeader(MenuItem menuItem) { return menuItem.Header; }
    }
}
