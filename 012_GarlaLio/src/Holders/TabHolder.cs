/*
 * Keeps a static, nullable reference to a WPF TabControl, which is null until some code sets it.
 */
using global::System.Windows.Controls;

namespace Holders;
internal sealed class TabHolder
{
    internal static TabControl? MainTabs;
}
