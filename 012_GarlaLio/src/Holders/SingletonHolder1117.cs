using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Marks the progress window's text as a warning (a failed transfer).
    /// </summary>
    internal sealed class SingletonHolder1117
    {
        internal static void Apply(ProgressInfoWindow window) { window.IsLabelWarning = true; }
    }
}
