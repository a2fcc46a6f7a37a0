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
    /// The menu path of a page (WpBasicPage.PathToPage, see CoreRing/TaxRuleSet in Holders/MainWindow.7.cs):
    /// made from the menu item that opened the page, marked in the main menu when the page becomes active,
    /// unmarked when the page has none.
    /// </summary>
    internal sealed class StaticHolder1193
    {
        internal static MenuPath Invoke(MenuItem menuItem) { return new MenuPath(menuItem); }
    }

    internal sealed class InstanceHolder99
    {
        internal static void Get(MenuPath path) { path.Mark(); }
    }

    internal sealed class MenuUpdater
    {
        internal static void Invoke(Menu menu) { MenuPath.UnMark(menu); }
    }

    /// <summary>
    /// Releasing a menu entry before its menu is cleared (MainWindow.AddDocumentMenuItems/RebuildMenus):
    /// bindings, icon, command, tag and command bindings are let go. The static fields are the null
    /// values the calls pass.
    /// </summary>
    internal sealed class SingletonHolder562
    {
        internal static void Call(MenuItem menuItem) { BindingOperations.ClearAllBindings(menuItem); }
    }

    internal sealed class PrintSettings
    {
        internal static void Invoke(MenuItem menuItem, object icon) { menuItem.Icon = icon; }
    }

    internal sealed class BrushHolder
    {
        internal static readonly object Fill;
    }

    internal sealed class CommandHub
    {
        internal static readonly ICommand SaveCommand;
    }

    internal sealed class InstanceHolder0637
    {
        internal static void Invoke(MenuItem menuItem, object tag) { menuItem.Tag = tag; }
    }

    internal sealed class StaticHolder1219
    {
        internal static CommandBindingCollection Invoke(MenuItem menuItem) { return menuItem.CommandBindings; }
    }

    internal sealed class InstanceHolder053
    {
        internal static void Invoke(CommandBindingCollection commandBindings) { commandBindings.Clear(); }
    }

    internal sealed class IndentGuide
    {
        internal static readonly MenuItem ContextMenuItem;
    }

    /// <summary>
    /// The header the insert menu gets when it is rebuilt; nothing sets it.
    /// </summary>
    internal sealed class StaticHolder0252
    {
        internal static object Header { get; set; }

        internal static object Call() { return Header; }
    }

    /// <summary>
    /// Whether the fast-print menu is rebuilt from its template folder; nothing sets it.
    /// </summary>
    internal sealed class InstanceHolder694
    {
        internal static bool IsFastPrintEnabled { get; set; }

        internal static bool Call() { return IsFastPrintEnabled; }
    }

    /// <summary>
    /// Group mode is on (WpSingleton.IsKonzernModusActive).
    /// </summary>
    internal sealed class SingletonHolder493
    {
        internal static bool Invoke(WpSingleton context) { return context.IsKonzernModusActive; }
        internal static bool Apply(WpSingleton context) { return context.IsKonzernModusActive; }
        internal static bool IsActive(WpSingleton context) { return context.IsKonzernModusActive; }
        internal static bool Evaluate(WpSingleton context) { return context.IsKonzernModusActive; }
        internal static bool Get(WpSingleton context) { return context.IsKonzernModusActive; }
        internal static bool Check(WpSingleton context) { return context.IsKonzernModusActive; }
        internal static bool IsRestricted(WpSingleton context) { return context.IsKonzernModusActive; }
    }

    /// <summary>
    /// The text a template menu entry is found by (its header, the folder name).
    /// </summary>
    internal sealed class StaticHolder1078
    {
        internal static object Invoke(MenuItem menuItem) { return menuItem.Header; }
    }
}
