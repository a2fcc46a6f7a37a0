using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Marks the progress window's text as a warning (a failed transfer).
    /// </summary>
    internal sealed class ProgressWarning
    {
        internal static void MarkAsWarning(ProgressInfoWindow window) { window.IsLabelWarning = true; }
    }
}
