using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Lets the user close the progress window (its close button).
    /// </summary>
    internal sealed class SharedHolder134
    {
        internal static void Apply(ProgressInfoWindow window) { window.CanClose = true; }
    }
}
