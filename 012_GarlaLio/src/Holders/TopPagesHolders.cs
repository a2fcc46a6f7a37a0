using GarlaLio;

namespace Holders
{
    /// <summary>
    /// Single-year mode: the open year-end is no group year-end (WpSingleton.IsKonzernModusInactive);
    /// the pages test it beside SingletonHolder493 (group mode) as the other branch.
    /// </summary>
    internal sealed class SelfHolder007
    {
        internal static bool IsSet(WpSingleton context) { return context.IsKonzernModusInactive; }
        internal static bool Evaluate(WpSingleton context) { return context.IsKonzernModusInactive; }
        internal static bool Get(WpSingleton context) { return context.IsKonzernModusInactive; }
        internal static bool Check(WpSingleton context) { return context.IsKonzernModusInactive; }
        internal static bool HasFullAccess(WpSingleton context) { return context.IsKonzernModusInactive; }
    }
}
