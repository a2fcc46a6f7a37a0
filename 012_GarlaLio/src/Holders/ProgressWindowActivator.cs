using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Brings the progress window to the front, so a failed transfer is seen.
    /// </summary>
    internal sealed class ProgressWindowActivator
    {
        internal static void Activate(ProgressInfoWindow window) { window.Activate(); }
    }
}
