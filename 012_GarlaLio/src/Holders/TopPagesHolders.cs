using GarlaLio;

namespace Holders
{
    /// <summary>
    /// Single-year mode: the open year-end is no group year-end (WpSingleton.IsKonzernModusInactive);
    /// the pages test it beside GroupModeActiveCheck (group mode) as the other branch.
    /// </summary>
    internal sealed class GroupModeInactiveCheck
    {
        internal static bool IsKonzernModusInactive(WpSingleton context) { return context.IsKonzernModusInactive; }
    }
}
