using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Lets the user close the progress window (its close button).
    /// </summary>
    internal sealed class ProgressWindowCloseEnabler
    {
        internal static void AllowClose(ProgressInfoWindow window) { window.CanClose = true; }
    }
}
