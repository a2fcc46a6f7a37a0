using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Brings the progress window to the front, so a failed transfer is seen.
    /// </summary>
    internal sealed class SharedHolder1002
    {
        internal static void Apply(ProgressInfoWindow window) { window.Activate(); }
    }
}
